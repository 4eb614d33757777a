/*
 * Pulses the panel's alpha to 0.4 over 0.2 s, then to 0.7 over 0.7 s, restarting each time it
 * finishes.
 */
using UnityEngine;

public class StageSelectItemPanelNew : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Animate ();
	}

	void Animate(){
		LeanTween.alpha(this.gameObject.GetComponent<RectTransform>(), 0.4f, 0.2f);
		LeanTween.alpha(this.gameObject.GetComponent<RectTransform>(), 0.7f, 0.7f).setDelay(0.2f).setOnComplete(Animate);

	}
}
