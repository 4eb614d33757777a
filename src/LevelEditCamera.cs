/*
 * Marker camera; MainCamera finds it by type and takes its position.
 */
using UnityEngine;

public class LevelEditCamera : MonoBehaviour {

    void Awake()
    {
        
    }

    void Update()
    {
        
    }
}
