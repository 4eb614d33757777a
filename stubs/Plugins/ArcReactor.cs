// Replacement of the ArcReactor beam scripts: the calls the game makes, written from its callers.
// Each frame a live ray is traced from the launcher along its forward: hits on reflecting layers
// bounce, any other hit ends the ray, and objects on touched layers crossed on the way are touched.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ArcReactor_Arc : Object
{
    public float elapsedTime;
    public float lifetime = 2f;
}

public class ArcReactorHitInfo
{
    public RaycastHit raycastHit;
    public ArcReactor_Launcher.RayInfo rayInfo;
    public ArcReactor_Launcher launcher;
}

public class ArcReactor_Launcher : MonoBehaviour
{
    public class RayInfo
    {
        public ArcReactor_Arc arc;
        public Transform[] shape = new Transform[0];
    }

    /// <summary>Layers the ray stops at or bounces from.</summary>
    public LayerMask layers;
    /// <summary>Layers, among those above, that reflect the ray.</summary>
    public LayerMask reflectionLayers;
    /// <summary>Layers whose objects are touched by the ray without stopping it.</summary>
    public LayerMask touchLayers;
    public float lifetime = 2f;
    public float maxDistance = 200f;
    public int maxReflections = 20;
    public List<RayInfo> rays = new List<RayInfo>();
    readonly List<Transform> points = new List<Transform>();

    public void LaunchRay()
    {
        rays.Add(new RayInfo { arc = new ArcReactor_Arc { lifetime = lifetime } });
    }

    void Update()
    {
        foreach (RayInfo ray in rays.ToArray())
        {
            ray.arc.elapsedTime += Time.deltaTime;
            if (ray.arc.elapsedTime >= ray.arc.lifetime) rays.Remove(ray);
            else Trace(ray);
        }
    }

    Transform Point(int index)
    {
        while (points.Count <= index)
        {
            GameObject p = new GameObject(name + " point " + points.Count);
            DontDestroyOnLoad(p);
            points.Add(p.transform);
        }
        return points[index];
    }

    void OnDestroy()
    {
        foreach (Transform p in points) if (p != null) Destroy(p.gameObject);
    }

    void Trace(RayInfo ray)
    {
        List<KeyValuePair<string, RaycastHit>> messages = new List<KeyValuePair<string, RaycastHit>>();
        List<Vector3> path = new List<Vector3> { transform.position };
        Vector3 origin = transform.position, direction = transform.forward;
        for (int bounce = 0; bounce <= maxReflections; bounce++)
        {
            RaycastHit hit;
            bool hitSomething = Physics.Raycast(origin, direction, out hit, maxDistance, layers);
            float length = hitSomething ? hit.distance : maxDistance;
            foreach (RaycastHit touch in Physics.RaycastAll(origin, direction, length, touchLayers))
                messages.Add(new KeyValuePair<string, RaycastHit>("ArcReactorTouch", touch));
            if (!hitSomething) { path.Add(origin + direction * maxDistance); break; }
            path.Add(hit.point);
            if ((reflectionLayers.value & (1 << hit.collider.gameObject.layer)) != 0)
            {
                messages.Add(new KeyValuePair<string, RaycastHit>("ArcReactorReflection", hit));
                origin = hit.point;
                direction = Vector3.Reflect(direction, hit.normal);
                continue;
            }
            messages.Add(new KeyValuePair<string, RaycastHit>("ArcReactorHit", hit));
            break;
        }
        for (int i = 0; i < path.Count; i++) Point(i).position = path[i];
        ray.shape = points.Take(path.Count).ToArray();
        foreach (KeyValuePair<string, RaycastHit> m in messages)
        {
            if (m.Value.collider == null) continue;
            m.Value.collider.gameObject.SendMessage(m.Key, new ArcReactorHitInfo { raycastHit = m.Value, rayInfo = ray, launcher = this }, SendMessageOptions.DontRequireReceiver);
        }
    }
}
