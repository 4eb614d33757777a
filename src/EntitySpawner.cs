/*
 * Holds a list of inactive entities and releases one per Activate call at its own position, but
 * only when a floor-type surface lies below. Once the list is empty the spawner returns itself to
 * the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[SelectionBase]
public class EntitySpawner : MonoBehaviour
{
    [SerializeField]
    protected List<GameObject> objectsToSpawn = new List<GameObject>();

    public float spawnDelay;
    public float respawnDelay = 2f;
    float spawnTimer;
    float respawnTimer;

    public string id = string.Empty;
    bool activated = false;

    protected GameObject spawningEntity;


    void Start()
    {
        Activate();
    }

    void Update()
    {
        
    }

    public void RegisterEntity(GameObject value, bool activateAfterRegister = false)
    {
        // Entities stay inactive until spawned.
        objectsToSpawn.Add(value);
        value.SetActive(false);

        if (activateAfterRegister)
        {
            Activate();
        }
        
    }


    public void Activate()
    {
        activated = true;
        // Releases at most one entity per call.
        Spawn();
    }

    protected void Spawn()
    {
        if (objectsToSpawn.Count == 0) return;
        // If the surface is blocked, the entity stays queued until Activate is called again.
        if (SurfaceIsClear())
        {
            // Last in, first out: the most recently registered entity spawns first.
            spawningEntity = objectsToSpawn.Last();
            objectsToSpawn.Remove(spawningEntity);

            BeforeSpawn();
            AfterSpawn();
        }
    }

    protected void BeforeSpawn()
    {
        spawningEntity.transform.position = transform.position;

        // Detaches the spawner from its parent before it can be recycled.
        transform.SetParent(null);
        spawningEntity.SetActive(true);

    }

    protected void AfterSpawn()
    {
        if (objectsToSpawn.Count == 0)
        {
            this.Recycle<EntitySpawner>();
        }
    }

    bool SurfaceIsClear()
    {
        Vector3 posFake = this.transform.position;
        // Casts from 2.5 units above so the ray starts above anything standing on the tile, and
        // the first collider hit must be tagged FloorTile or BlockDirection.
        posFake.y = posFake.y + 2.5f;

        RaycastHit hit;

        if (Physics.Raycast(posFake, Vector3.down, out hit))
        {
            if (hit.collider.tag == "FloorTile" || hit.collider.tag == "BlockDirection")
            {
                return true;
            }
        }
        return false;
    }

}
