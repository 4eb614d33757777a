using UnityEngine;

public class Skyline : MonoBehaviour {

	// Use this for initialization
	void Start () {

		transform.localRotation = Quaternion.Euler (new Vector3 (0f, -168.461f, 0f));
		// One full turn every 300 s, repeated.
		LeanTween.rotateAroundLocal (gameObject, Vector3.up, -360f, 300f)
		.setLoopClamp ();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
