/*
 * Show resets the card, fills in the stage name, numbered level title and difficulty, activates it
 * and tweens the stripe open. Hide fades the canvas out and then resets it in a coroutine. Reset
 * deactivates the card and restores its alpha. It runs on Awake, on the PAUSED state and on the
 * Continue button, which also cancels the introduction in LevelController.
 */
using UnityEngine;
using System.Collections;

#pragma warning disable 0618

using SmartLocalization;
using UnityEngine.UI;


/**
 * This displays the level's introduction. This is the level's title, the level sequence within a stage and its difficulty. 
 */
public class LevelIntroduction : MonoBehaviour 
{
	public GameObject bg;
	public GameObject stripe;
	public GameObject canvas;

	public Text stageTextfield;
	public Text leveltextfield;
    public LevelDifficulty difficultyPanel;

	public Button continueButton;
    public GameObject continueText;

    private bool active = false;

	#region Unity callbacks

	void Awake ()
	{
		GameManager.Instance.OnStateChange += HandleOnStateChange;
 		Reset ();
	}

	void OnDestroy ()
	{
		GameManager.Instance.OnStateChange -= HandleOnStateChange;
	}

	public void HandleOnStateChange() 
	{
		if ( GameManager.Instance.GameState == GameState.PAUSED )
		{
			Reset ();
		}
	}

	#endregion

    string FormatedNumber(int value)
    {
        string formattedValue = value.ToString();
		// Pads single digits with a zero, so 7 gives 07 while 12 stays 12.
		if ( value < 10 )
		{
			formattedValue = "0" + formattedValue;
		}

        return formattedValue;
    }

    /*
     * Show levelintroduction
     */
    public void Show(string stagename, string levelname, int levelNumber, int totalLevelsInStage, int difficulty)
    {
        Debug.Log("lvlintro show");

        Reset ();
		stripe.transform.localScale = new Vector3 ( 0f, 1f, 1f );
		LeanTween.scaleX( stripe.gameObject, 1f, 1.5f).setEase( LeanTweenType.easeOutQuart );

        stageTextfield.text = stagename;
        // Level numbers are zero-based, so level 0 named Start shows as 01. "Start".
        leveltextfield.text = FormatedNumber(levelNumber + 1) + ". \"" + levelname + "\"";
		difficultyPanel.SetAmount ( difficulty );

		gameObject.SetActive( true );
		active = true;
	}


	public void Hide ()
	{
		// StartCoroutine needs an active object, so an already hidden card is left alone.
		if ( gameObject.activeSelf )
		{
			StartCoroutine(HideCoroutine());
		}
	}

	IEnumerator HideCoroutine()
	{
		// Cancels any running canvas tween first so an earlier fade cannot keep writing alpha.
		LeanTween.cancel ( canvas );
		LeanTween.value ( canvas, 1, 0, 0.3f ).setOnUpdate ( (float alpha) => {
			canvas.GetComponent<CanvasGroup>().alpha = alpha;
		});

		// Waits slightly longer than the 0.3 s fade, so the fade finishes before Reset deactivates
		// the object and restores alpha.
		yield return new WaitForSeconds ( 0.4f );
		Reset ();
		yield return null;
	}

	void Reset ()
	{
        Debug.Log("lvlintro reset");

		gameObject.SetActive( false );
		// Alpha is restored here because Hide leaves the canvas faded to 0.
		canvas.GetComponent<CanvasGroup>().alpha = 1f;
		active = false;
	}

	void OnLevelWasLoaded ()
	{
		if ( active ) 
		{
			LeanTween.alpha ( bg.GetComponent<RectTransform>(), 0, 0.3f );
		}
	}

	public void EnableIntroductionSkip ()
	{
		continueButton.interactable = true;
		continueText.SetActive( true );
	}


	public void DisableIntroductionSkip ()
	{
		continueButton.interactable = false;
        continueText.SetActive( false );
	}


    #region Event subscribers


    public void OnPointerDown( UnityEngine.EventSystems.PointerEventData eventData )
	{
	}


	public void OnPointerUp( UnityEngine.EventSystems.PointerEventData eventData )
	{
		Debug.Log ("OnPointerUp");
		switch ( eventData.selectedObject.name )
		{
		case "ContinueButton":
			LevelController.instance.CancelIntroduction ();
			Reset ();
			break;
			default:
				Debug.Log ( "Default case" );
			break;
		}
	}

    #endregion
}
