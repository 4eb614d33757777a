/*
 * Shows a dialog with either Yes and No buttons or a single Ok button. ShowQuestion and
 * ShowMessage set the text and buttons, then call Show, which activates the canvas and tweens two
 * black bars from half to full height. Releasing a button hides the dialog and then raises
 * OnConfirm for Yes or Ok and OnDecline for No, and Back hides it and declines. The dialog also
 * closes when the game state becomes LEVEL_CLEARED.
 */
using UnityEngine;
using UnityEngine.UI;

// -----------------------------------------------------------------------

public delegate void OnConfirmHandler ();

// -----------------------------------------------------------------------

public class ConfirmDialog : BaseClass
{
	public event OnConfirmHandler OnConfirm;
	public event OnConfirmHandler OnDecline;

	private static ConfirmDialog _instance;

	public Text TitleTextfield;

	public GameObject canvas;
	public GameObject blackbar1;
	public GameObject blackbar2;

	public GameObject yesButton;
	public GameObject noButton;
	public GameObject okButton;

	public bool isShowing;

    /// <summary>
    /// True only after the instance accessor has found or created a dialog; unlike instance,
    /// reading it never creates one.
    /// </summary>
    public static bool isActive { get { return (_instance != null); } }
    public static ConfirmDialog instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType(typeof(ConfirmDialog)) as ConfirmDialog;
                // Object not found? Create one.
                if (_instance == null)
                {
                    GameObject controllerObject = new GameObject("_confirmdialog");
                    _instance = controllerObject.AddComponent<ConfirmDialog>();
                }
            }
            return _instance;
        }
    }

	#region Unity callbacks

	void Awake ()
	{
		canvas.gameObject.SetActive( false );
		GameManager.Instance.OnStateChange += HandleOnStateChange;
 		// Applies the current state at once, since the subscription only reports later changes.
 		HandleOnStateChange();
	}

	public void HandleOnStateChange() 
	{
		switch ( GameManager.Instance.GameState )
		{
			case GameState.LEVEL_CLEARED:
                canvas.gameObject.SetActive( false );
				break;
		}
	}

	#endregion


	#region Public voids

	public void ShowQuestion (string question)
	{
		Show ();
 		TitleTextfield.text = question;

        okButton.SetActive(false);
        yesButton.SetActive(true);
        noButton.SetActive(true);
    }

	public void ShowMessage (string message)
	{
		Show ();
		TitleTextfield.text = message;

		okButton.SetActive ( true );
		yesButton.SetActive ( false );
		noButton.SetActive( false );
    }
	

	void Show ()
	{
		blackbar1.transform.localScale = new Vector3 ( 1f, 0.5f, 1f );
		blackbar2.transform.localScale = new Vector3 ( 1f, 0.5f, 1f );
		// setUseEstimatedTime runs these tweens on real time, so the bars still open while the
		// game is paused through timeScale.
		LeanTween.scaleY ( blackbar1.gameObject, 1f, 0.5f ).setUseEstimatedTime( true ).setEase( LeanTweenType.easeOutQuart );
		LeanTween.scaleY ( blackbar2.gameObject, 1f, 0.5f ).setUseEstimatedTime( true ).setEase( LeanTweenType.easeOutQuart );
		canvas.gameObject.SetActive(true);
		isShowing = true;
	}

	void Hide ()
	{
		canvas.gameObject.SetActive ( false );
		isShowing = false;
	}

	#endregion


	#region Event subscribers

	public void OnPointerDown( UnityEngine.EventSystems.PointerEventData eventData )
	{
	}


	public void OnPointerUp( UnityEngine.EventSystems.PointerEventData eventData )
	{
		// Hides before raising the event so that a handler which opens a new dialog is not closed
		// straight afterwards.
		Hide ();

		switch ( eventData.selectedObject.name )
		{
		case "YesButton":
			OnConfirm();
				break;
		case "OkButton":
			OnConfirm();
				break;
		case "NoButton":
			OnDecline();
				break;
		}
	}


	public void Back()
	{
		Hide ();
		// Back counts as declining; an Ok-only message has no decline subscriber.
		if (OnDecline != null) OnDecline();
	}

	#endregion
}
