/*
 * Editor-placed marker that hands a prefab instance on to the inventory or to a spawner when play
 * starts, and then deletes itself. Because it runs in edit mode, Start checks isPlaying so the
 * editor never destroys it.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class EntitySpawn : MonoBehaviour
{
    [SerializeField]
    public EntitySpawner spawner = null;
    [HideInInspector]
    [SerializeField]
    private int choiceIndex;
    [SerializeField]
    private int spawnTypeChoiceIndex = 0;

    [SerializeField]
    public GameObject prefabToSpawn;

    [SerializeField]
    GameObject createdPrefab;

    void Awake()
    {
    }

    void Start()
    {
        
        if (Application.isPlaying)
        {

            // Moves the instance out from under this object, so a child instance survives the
            // Destroy below.
            createdPrefab.transform.SetParent(transform.parent);
            // 0 registers with the inventory, 1 pulls a new spawner from the pool at this
            // position, and 2 uses the assigned spawner if set; any other value only reparents.
            switch (spawnTypeChoiceIndex)
            {
                case 0:
                    InventoryManager.instance.Register(createdPrefab.gameObject);
                    break;

                case 1:
                    EntitySpawner spawnerInRootList = ObjectPool.Spawn<EntitySpawner>(spawner, gameObject.transform.position);
                    
                    spawnerInRootList.RegisterEntity(createdPrefab.gameObject, true);
                    break;

                case 2:
                    if (spawner != null) spawner.RegisterEntity(createdPrefab.gameObject, true);
                    break;
            }
            GameObject.Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public EntitySpawner Spawner
    {
        get { return spawner; }
        set { spawner = value; }
    }

    public int ChoiceIndex { get { return choiceIndex; } set { choiceIndex = value; } }

    public int SpawnTypeChoiceIndex { get { return spawnTypeChoiceIndex; } set { spawnTypeChoiceIndex = value; } }

}
