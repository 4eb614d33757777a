using UnityEngine;

/// <summary>
/// Simplifies finding and updating prefab versions in the editor.
/// </summary>
[SelectionBase]
public class PrefabContainer : MonoBehaviour {
	
	void Awake () {
		// Hides the placeholder at runtime; throws if no Renderer is attached.
		gameObject.GetComponent<Renderer>().enabled = false;
	}


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
