/*
 * On start, scales the object from 1.1 down to normal size over two seconds with an ease-out.
 */
using UnityEngine;

public class Logo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AnimateIn ();
	}

	void AnimateIn () {
		gameObject.transform.localScale = Vector3.one * 1.1f;
		LeanTween.scale (gameObject, Vector3.one, 2f).setEase (LeanTweenType.easeOutSine);
	}

	/// <summary>
	/// Grows to 1.1 over four seconds, shrinks back after a four-second delay, and restarts itself
	/// when the shrink completes.
	/// </summary>
	void AnimateIdle () {
		LeanTween.scale (gameObject, Vector3.one * 1.1f, 4f);
		LeanTween.scale (gameObject, Vector3.one, 4f).setDelay (4f).setOnComplete (AnimateIdle);
	}
}
