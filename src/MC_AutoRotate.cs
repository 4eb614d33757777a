using UnityEngine;

public class MC_AutoRotate : MonoBehaviour {
public Vector3 rotation;
	// Update is called once per frame
	void Update ()
    {
        // Scaling by deltaTime makes the rotation degrees per second, whatever the frame rate.
        transform.Rotate(rotation * Time.deltaTime);
	}
}
