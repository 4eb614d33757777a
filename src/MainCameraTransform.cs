using UnityEngine;

/// <summary>
/// Empty behaviour; MainCamera finds it among its parents to move the rig.
/// </summary>
public class MainCameraTransform : MonoBehaviour {

    // Use this for initialization
    void Start () {
    
    }
	
	// Update is called once per frame
	void Update () {

     }


}
