/*
 * Hands its own position to the assigned spawner once, at start.
 */
using UnityEngine;

public class test : MonoBehaviour
{
    public EntitySpawner spawner;

    void Start()
    {

        spawner.Spawn(transform.position);

    }

    void Update()
    {

    }
}
