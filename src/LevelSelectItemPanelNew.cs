/*
 * From Start, loops the panel's alpha: it goes to 0.4 in 0.2 s, then to 0.7 over 0.7 s, and that
 * tween's completion calls Animate again.
 */
using UnityEngine;

#pragma warning disable 0618

public class LevelSelectItemPanelNew : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
		Animate ();
	}

	void Animate()
    {
		LeanTween.alpha ( gameObject.GetComponent<RectTransform>(), 0.4f, 0.2f );
 		LeanTween.alpha ( gameObject.GetComponent<RectTransform>(), 0.7f, 0.7f ).setDelay ( 0.2f ).setOnComplete ( Animate );
	}
}
