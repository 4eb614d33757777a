/*
 * AnimateSlide puts the slide back at the position recorded in Awake and tweens it to local Y 172
 * over 12 seconds. When the tween completes, CreditsSlideComplete is sent upward from the parent,
 * and a receiver is required. Disabling the panel cancels the tween.
 */
using UnityEngine;

#pragma warning disable 0618

using UnityEngine.UI;

public class CreditsPanel : MMPanel 
{
	public GameObject slide;
	public Button backbutton;

	Vector3 slideStartPos;

	void Awake()
	{
		slideStartPos = slide.transform.localPosition;
	}


	public void AnimateSlide()
	{
		slide.transform.localPosition = slideStartPos;

		LeanTween.moveLocalY ( slide.gameObject, 172f, 12 ).setOnComplete( OnSlideComplete );
	}

	void OnDisable()
	{
		LeanTween.cancel( slide );
	}


	// Update is called once per frame
	void Update () 
	{
	}


	void OnSlideComplete()
	{
		transform.parent.SendMessageUpwards( "CreditsSlideComplete",  SendMessageOptions.RequireReceiver);
	}
}
