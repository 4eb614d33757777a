/*
 * Zeroes world rotation in Awake, then restores the saved local rotation in Start.
 */
using UnityEngine;

public class StageSelect : MonoBehaviour {
	Vector3 rotation;

	void Awake () 
	{
		rotation = gameObject.transform.localRotation.eulerAngles;
		gameObject.transform.eulerAngles = new Vector3(0,0,0);
	}

	void Start()
	{
		gameObject.transform.localEulerAngles = rotation;
	}
}
