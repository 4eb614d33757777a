/*
 * Fades the bg element's alpha to zero over half a second, then deactivates this object.
 */
using UnityEngine;

public class CanvasInit :MonoBehaviour {

	public GameObject bg;

	void Start () {
	
	}

	public void Hide() {

		LeanTween.alpha (bg.GetComponent<RectTransform>(), 0, 0.5f).setOnComplete (OnHideComplete);
	}

	void OnHideComplete () {
		gameObject.SetActive (false);
	}
}
