/*
 * An empty price hides the label, and any other text shows it. While enabled, the button pulses
 * between scale 1 and 1.05 on X and Y, and disabling it cancels the pulse.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

using System;


public class LevelPackPurchaseButton : MonoBehaviour 
{
	public Text priceAndCurrency;

	public void SetPriceAndCurrency ( string value )
	{
		// A null value does not equal String.Empty, so a null price still shows the label.
		if ( value == String.Empty )
		{
			priceAndCurrency.gameObject.SetActive( false );
		}
		else
		{
			priceAndCurrency.gameObject.SetActive( true );	
		}

		priceAndCurrency.text = value;
	}

    void OnEnable()
    {
        transform.gameObject.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        LeanTween.scale(gameObject.GetComponent<RectTransform>(), new Vector3(1.05f, 1.05f, 1f), 0.5f).setLoopPingPong();
    }

	void OnDisable()
	{
		LeanTween.cancel ( gameObject );
	}
}
