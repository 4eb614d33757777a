/*
 * Skips queueing: it reparents the entity next to itself and recycles itself at once.
 */
using UnityEngine;

public class EntitySpawnerInstant : EntitySpawner
{
    public void RegisterEntity(GameObject value, bool activateAfterRegister = false)
    {
        value.transform.SetParent(transform.parent);
        this.Recycle<EntitySpawnerInstant>();
    }
}
