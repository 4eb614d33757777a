using UnityEngine;

public class Hotspot : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Only the renderer is turned off; the object and its colliders stay active.
		this.GetComponent<Renderer>().enabled = false; 
	}
	
}
