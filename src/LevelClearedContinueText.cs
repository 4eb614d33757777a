/*
 * While enabled, pulses the prompt between scale 1 and 1.2, half a second each way. OnEnable
 * resets the scale first, and OnDisable cancels the loop.
 */
using UnityEngine;

#pragma warning disable 0618

public class LevelClearedContinueText : MonoBehaviour 
{
	void Start () {
	
	}


    void OnEnable()
    {
        transform.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        LeanTween.scale(gameObject.GetComponent<RectTransform>(), new Vector3(1.2f, 1.2f, 1.2f), 0.5f).setLoopPingPong();
    }

	void OnDisable()
	{
		LeanTween.cancel ( gameObject );
	}
}
