using UnityEngine;

[ExecuteInEditMode]
public class LaserCannonBase : MonoBehaviour {

	public GameObject cannon;

	// Update is called once per frame
	void Update () {
		if(cannon != null)
			transform.rotation = Quaternion.Euler(0, Mathf.Round(-cannon.transform.eulerAngles.y), 0);
	}
}
