// Replacement of the ObjectPool script: the calls the game makes, written from its callers.
// Spawn reuses an inactive pooled copy of a prefab or instantiates one; Recycle puts it back.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps, per prefab, a list of inactive copies and a map from each live copy to its prefab; Spawn
/// reuses the last free copy or instantiates a new one, and Recycle deactivates a tracked copy or
/// destroys an untracked one.
/// </summary>
public static class ObjectPool
{
    static Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>();
    static Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>();

    public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        GameObject source = prefab.gameObject;
        List<GameObject> free;
        if (!pooled.TryGetValue(source, out free)) pooled[source] = free = new List<GameObject>();
        free.RemoveAll(g => g == null);
        GameObject obj;
        if (free.Count > 0)
        {
            obj = free[free.Count - 1];
            free.RemoveAt(free.Count - 1);
            obj.transform.SetParent(null);
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            spawned[obj] = source;
            obj.SetActive(true);
        }
        else
        {
            obj = ((T)Object.Instantiate(prefab, position, rotation)).gameObject;
            spawned[obj] = source;
        }
        return obj.GetComponent<T>();
    }
    public static T Spawn<T>(T prefab, Vector3 position) where T : Component { return Spawn(prefab, position, Quaternion.identity); }
    public static T Spawn<T>(T prefab) where T : Component { return Spawn(prefab, Vector3.zero, Quaternion.identity); }

    public static void Recycle<T>(T obj) where T : Component { Recycle(obj.gameObject); }
    public static void Recycle(GameObject obj)
    {
        GameObject source;
        if (obj == null) return;
        if (!spawned.TryGetValue(obj, out source)) { Object.Destroy(obj); return; }
        spawned.Remove(obj);
        pooled[source].Add(obj);
        obj.SetActive(false);
    }

    public static void RecycleAll()
    {
        foreach (GameObject obj in spawned.Keys.ToArray()) Recycle(obj);
    }
}

public static class ObjectPoolExtensions
{
    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component { return ObjectPool.Spawn(prefab, position); }
    public static void Recycle<T>(this T obj) where T : Component { ObjectPool.Recycle(obj); }
}
