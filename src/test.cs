using UnityEngine;

public class test : MonoBehaviour
{
    public EntitySpawner spawner;

    void Start()
    {

        // Spawns a pooled copy of the spawner at this object's position on start.
        ObjectPoolExtensions.Spawn<EntitySpawner>(spawner, transform.position);

    }

    void Update()
    {

    }
}
