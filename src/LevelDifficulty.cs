/*
 * Shows a difficulty of 0 to 5 with child icons named Icon1 to Icon5. Reset dims all five to black
 * at 0.7 scale, and SetAmount then lights the first value icons white at full scale.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0618

public class LevelDifficulty : MonoBehaviour 
{
	public void SetAmount ( int value )
	{
		Reset ();

		if ( value == 0 ) return;

		Color iconQuantColor = new Color( 1f, 1f, 1f );
		// For a value of 3, Icon1 to Icon3 turn white at full size, while Icon4 and Icon5 stay
		// dim.
		for ( int i = 1; i <= value; i++ )
		{
			transform.FindChild ( "Icon" + i ).GetComponent<Image>().color = iconQuantColor;
			transform.FindChild ( "Icon" + i ).GetComponent<RectTransform>().localScale = Vector2.one;
		}
	}


	void Reset ()
	{
		Color iconQuantColor = new Color( 0f, 0f, 0f );
		for ( int i = 1; i <= 5; i++ )
		{
			transform.FindChild ( "Icon" + i ).GetComponent<Image>().color = iconQuantColor;
			transform.FindChild ( "Icon" + i ).GetComponent<RectTransform>().localScale = Vector2.one * 0.7f;
		}
	}
}
