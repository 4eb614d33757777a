using UnityEngine;

public class MainCamTMP : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		Animate();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Animate() {

		LeanTween.moveLocalY( gameObject, -15f, 3f );
		// Delayed 3 s so it runs after the downward move; completing it restarts the 6 s cycle.
		LeanTween.moveLocalY( gameObject, 10f, 3f ).setDelay( 3f ).setOnComplete( Animate );

	}

}
