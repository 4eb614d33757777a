/*
 * Plays the level-cleared overlay. On LEVEL_CLEARED, Prepare runs 0.2 s later: it picks the title
 * and rating texts and resets the texts, bars and continue prompt to their start states. A
 * near-instant tween then calls ShowText, which activates the object and starts the timed tweens.
 * Every other state deactivates the object, and the Continue button returns control to
 * GameController and hides the overlay.
 */
using UnityEngine;

#pragma warning disable 0618

using SmartLocalization;
using UnityEngine.UI;


/**
 * Level cleared. After the level was cleared this text will show up as a visual cue for the user as a small reward. Currently implemented as
 * a simple text that appears on the top of the screen and sweeps out in a few notions. It is slightly animated by LeanTween.
 */
public class LevelCleared : BaseClass 
{
	public Text levelClearedTextfield;
	public Text resultTextField;

	public GameObject textBG;

	public GameObject barUp1;
	public GameObject barUp2;
	public GameObject barDown1;
	public GameObject barDown2;

	public LevelClearedContinueText continueText;


    #region Unity callbacks

	void Awake ()
	{
		GameManager.Instance.OnStateChange += HandleOnStateChange;
 		// Applies the current state immediately, because the subscription only reports later
 		// changes.
 		HandleOnStateChange();
	}

	public void HandleOnStateChange() 
	{
		switch ( GameManager.Instance.GameState )
		{
			case GameState.LEVEL_CLEARED:
                Invoke("Prepare", 0.2f);
                break;
			case GameState.LEVEL:
				gameObject.SetActive ( false );
				break;
			default:
				gameObject.SetActive ( false );
				break;
		}

	}

	//--

	void Prepare ()
	{
		LevelInfoXD levelInfo;

		levelInfo = LevelData.LevelInfo(GameController.Instance.SaveData.lastPlayedLevelUid);

		// Level 0 of stage 0 gets its own tutorial title.
		if ( levelInfo.levelNumber == 0 && levelInfo.stageNumber == 0 )
		{
			levelClearedTextfield.text = LanguageManager.Instance.GetTextValue ( "Game.LevelCleared.Tutorial1" );
		}
		else
		{
			levelClearedTextfield.text = LanguageManager.Instance.GetTextValue ( "Game.LevelCleared" );	
		}

	    // Each later check overwrites the earlier ones, so the last matching tier wins: 1 laser
	    // use gives Perfect, 2 to 10 Great, 11 to 20 Good, and more than 20 or any shown hint Ok.
	    // A count of 0 with no hint leaves the previous text.
	    if (LaserCannonManager.instance.UserLaserTurnedOnCount() == 1)
	    {
	        resultTextField.text = LanguageManager.Instance.GetTextValue("Game.LevelCleared.Result.Perfect");
	    }
	    if (LaserCannonManager.instance.UserLaserTurnedOnCount() > 1)
	    {
	        resultTextField.text = LanguageManager.Instance.GetTextValue("Game.LevelCleared.Result.Great");
	    }
		if (LaserCannonManager.instance.UserLaserTurnedOnCount() > 10)
		{
			resultTextField.text = LanguageManager.Instance.GetTextValue("Game.LevelCleared.Result.Good");
		}
		if (LaserCannonManager.instance.UserLaserTurnedOnCount() > 20 || HintManager.instance.HintShown)
		{
			resultTextField.text = LanguageManager.Instance.GetTextValue("Game.LevelCleared.Result.Ok");
		}

		// Resets the rating to fully visible at unit scale and hides the title, so a replay starts
		// from the same state as the first run.
		resultTextField.gameObject.GetComponent<CanvasGroup>().alpha = 1f;
        LeanTween.scale(resultTextField.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 0.01f);
		levelClearedTextfield.gameObject.GetComponent<CanvasGroup>().alpha = 0;

		// Bars start flat and at their offset positions; AnimateBar grows them to full height and
		// moves them to the origin.
		barUp1.transform.localScale = new Vector3 ( 1f, 0f, 1f );
		barUp2.transform.localScale = new Vector3 ( 1f, 0f, 1f );
		barDown1.transform.localScale = new Vector3 ( 1f, 0f, 1f );
		barDown2.transform.localScale = new Vector3 ( 1f, 0f, 1f );

		barUp1.GetComponent<RectTransform>().anchoredPosition = new Vector3 ( 0f, -511f, 0f );
		barUp2.GetComponent<RectTransform>().anchoredPosition = new Vector3 ( 0f, -511f, 0f);
		barDown1.GetComponent<RectTransform>().anchoredPosition = new Vector3 ( 0f, 569.21f, 0f);
		barDown2.GetComponent<RectTransform>().anchoredPosition = new Vector3 ( 0f, 569.21f, 0f);

		continueText.gameObject.SetActive( false );

        // The 0.01-second tween works as a short step that sets the title to 1.5 scale and then
        // calls ShowText.
        LeanTween.scale(levelClearedTextfield.GetComponent<RectTransform>(), new Vector3(1.5f, 1.5f, 1.5f), 0.01f).setOnComplete( ShowText );
	}

	/*
	 * This gets called when the initial scale tween in Prepare completes.
	 */
	void ShowText()
	{
		gameObject.SetActive( true );

		textBG.transform.localScale = new Vector2 (textBG.transform.localScale.x, 1f);

		// Timeline in seconds from here: the rating grows to 1.5 over 2 and fades from 1.75. The
		// title returns to scale 1 from 2, fades in at 2.2, shrinks to 0.4 from 3 and fades out at
		// 3.2. The background collapses at 3.3, and the continue prompt appears at 2.5.
		Invoke ( "ShowContinueText", 2.5f );

		AnimateBar ( barUp1, 0 );
		AnimateBar ( barUp2, 0.5f );
		AnimateBar ( barDown1, 0 );
		AnimateBar ( barDown2, 0.5f );

        LeanTween.scale(resultTextField.GetComponent<RectTransform>(), new Vector3(1.5f, 1.5f, 1.5f), 2).setEase( LeanTweenType.easeOutQuart );

		LeanTween.value ( resultTextField.gameObject, 1f, 0f, 0.4f ).setDelay ( 1.75f ).setOnUpdate ( (float alpha) => {
			resultTextField.GetComponent<CanvasGroup>().alpha = alpha;
     	} );
        LeanTween.scale(levelClearedTextfield.GetComponent<RectTransform>(), new Vector3(1f, 1f, 1f), 1f).setDelay(2).setEase( LeanTweenType.easeOutBack );

        LeanTween.value ( levelClearedTextfield.gameObject, 0, 1f, 0.4f ).setDelay ( 2.2f ).setOnUpdate ( (float alpha) => {
        	levelClearedTextfield.GetComponent<CanvasGroup>().alpha = alpha;
     	} );

		LeanTween.value ( levelClearedTextfield.gameObject, 1f, 0f, 0.4f ).setDelay ( 3.2f ).setOnUpdate ( (float alpha) => {
			levelClearedTextfield.GetComponent<CanvasGroup>().alpha = alpha;
		} );

		LeanTween.scale ( levelClearedTextfield.GetComponent<RectTransform>(), new Vector3 ( 0.4f, 0.4f, 0.4f ), 0.5f ).setEase( LeanTweenType.easeInBack ).setDelay ( 3f );
		LeanTween.scaleY ( textBG.gameObject, 0f, 0.25f ).setEase( LeanTweenType.easeInQuart ).setDelay ( 3.3f );
	}

	void AnimateBar ( GameObject bar, float delay )
	{
		LeanTween.scaleY ( bar.gameObject, 1f, 1 ).setEase( LeanTweenType.easeOutQuart ).setDelay ( delay );
		// Each bar grows over 1 s and moves to the anchored origin starting 0.5 s into its growth.
		// The 0.5 s delay on the second bar of each pair staggers the two bars.
		LeanTween.move ( bar.gameObject.GetComponent<RectTransform>(), new Vector3 ( 0, 0, 0), 1 ).setEase( LeanTweenType.easeOutQuart ).setDelay ( delay + 0.5f);
	}

	void ShowContinueText()
	{
		continueText.gameObject.SetActive( true );
    }

    #endregion


    #region Event subscribers

    public void OnPointerDown( UnityEngine.EventSystems.PointerEventData eventData )
	{
	}


	public void OnPointerUp( UnityEngine.EventSystems.PointerEventData eventData )
	{
		// A release with nothing selected falls back to an empty name and the default case instead
		// of reading a name from null.
		switch ( eventData.selectedObject ? eventData.selectedObject.name : "" )
		{
		case "ContinueButton":
			GameController.Instance.LevelClearedContinue ();

	        gameObject.SetActive(false);
            break;
			default:
				Debug.Log ( "Default case" );
			break;
		}
	}

    #endregion


	void Start ()
	{
	}
	

	void Update () {
	
	}
}
