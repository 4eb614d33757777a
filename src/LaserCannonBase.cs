using UnityEngine;

[ExecuteInEditMode]
public class LaserCannonBase : MonoBehaviour {

	public GameObject cannon;

	// Update is called once per frame
	void Update () {
		// Note: rotation.y is the quaternion component, not an angle in degrees.
		if(cannon != null)
			transform.rotation = Quaternion.Euler(0, Mathf.Round(-cannon.transform.rotation.y), 0);
	}
}
