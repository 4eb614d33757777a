/*
 * Shortly after waking, makes every object tagged Foliage play its Grass strong-wind animation;
 * each tagged object must carry a Grass component.
 */
using UnityEngine;

public class EnvironmentNightRain : MonoBehaviour
{
    void Awake()
    {
       Invoke("Begin", 0.1f);
    }

    void Start()
    {

    }

    void Begin()
    {
        GameObject[] grasses = GameObject.FindGameObjectsWithTag("Foliage");

        foreach (GameObject g in grasses)
        {
			Debug.Log("Grass!");
            g.GetComponent<Grass>().AnimateStrongWind();
        }
       
    }

    void Update()
    {

    }
}
