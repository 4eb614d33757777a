using UnityEngine;

public class CameraScreenshot : MonoBehaviour {


    GameObject gui;
    GameObject fpscounter;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Once found and hidden, the field is no longer null, so each Find runs only until it
        // succeeds.
        if (gui == null)
        {
            gui = GameObject.Find("GameGUICanvas");
            gui.gameObject.SetActive(false);
        }

        if (fpscounter == null)
        {
            fpscounter = GameObject.Find("FPSCounter");
            fpscounter.gameObject.SetActive(false);
        }

	}
}
