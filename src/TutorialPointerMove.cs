/*
 * Hidden on Awake; Show moves target from startPos to endPos over one second, over and over, until
 * Hide cancels the tween.
 */
using UnityEngine;

public class TutorialPointerMove : FollowingTransformUIObject {

	public GameObject pointer;
	public GameObject target;
	public Vector3 startPos;
	public Vector3 endPos;

	// Use this for initialization
	void Awake () {

		gameObject.SetActive( false );

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Show() {

		gameObject.SetActive( true );
		target.transform.position = startPos;
		// setLoopClamp restarts each loop from startPos instead of reversing.
		LeanTween.move( target, endPos, 1f ).setEase( LeanTweenType.easeInOutCubic ).setLoopClamp();
	}

	public void Hide() {

		LeanTween.cancel( target );
		gameObject.SetActive( false );

	}
}
