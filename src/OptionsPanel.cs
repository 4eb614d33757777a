/*
 * Options menu with one page per category. The option field holds the current page. Invalidate
 * syncs the tab toggles, activates only the matching sub-panel and sets the localized title. The
 * title is also refreshed on every LanguageManager language change; the panel subscribes in Start
 * and unsubscribes in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SmartLocalization;

//メニュー > オプション
public class OptionsPanel : MMPanel {

    private enum Option { GRAPHICS, SOUND, LANGUAGE ,ADVANCED};

    private Option option;

    public Button languageButton;
    public Button soundButton;
	public Button graphicsButton;
	public Button advancedButton;

    public Text optionTitleTextfield;

    public LanguagePanel languagePanel;
	public GraphicsPanel graphicsPanel;
	public SoundPanel soundPanel;
	public AdvancedPanel advancedPanel;

    public GameObject BG;
    
	/// <summary>
	/// Cached LanguageManager used by InvalidateText to look up page titles.
	/// </summary>
	private LanguageManager langManager;

    private void Awake() {
        langManager = LanguageManager.Instance;
        // The panel opens on the sound page, and the advanced tab button is hidden.
        option = Option.SOUND;

        advancedButton.gameObject.SetActive( false );
        // langManager must already be set here, because Invalidate calls InvalidateText, which
        // reads it.
        Invalidate();
    }

	protected override void OnEnable() {
        Debug.Log(GameManager.Instance.GameState);
        // Outside the paused state, the background object is turned off on each enable.
        if (GameManager.Instance.GameState != GameState.PAUSED) {
            BG.SetActive(false);
        }
    }

    private void Start() {
		LanguageManager languageManager = LanguageManager.Instance;

		languageManager.OnChangeLanguage += OnChangeLanguage;

		// Called once directly so the title is set without waiting for a language change event.
		OnChangeLanguage(languageManager);
	}

	private void OnDestroy() {
		// HasInstance is checked so that teardown only unsubscribes when a manager exists.
		if (LanguageManager.HasInstance) {
			LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
		}
	}

	private void OnChangeLanguage(LanguageManager thisLanguageManager) {
		InvalidateText();
	}

	public void OnPointerDown(PointerEventData eventData) {
    }


    public void OnPointerUp(PointerEventData eventData) {
		// Names with no case leave the current page and panels untouched.
		switch (eventData.selectedObject.name) {
			case "GraphicsButton":
				option = Option.GRAPHICS;
				Invalidate();
				break;
			case "SoundButton":
				option = Option.SOUND;
				Invalidate();
				break;
			case "LanguageButton":
				option = Option.LANGUAGE;
				Invalidate();
				break;
            case "AdvancedButton":
                option = Option.ADVANCED;
                Invalidate();
                break;
			default:
				break;

		}
	}

    private void Invalidate() {
        // The language, graphics and sound tab toggles are reset here before the chosen tab's
        // toggle is set on.
        languageButton.GetComponentInChildren<Toggle>().isOn = false;
        graphicsButton.GetComponentInChildren<Toggle>().isOn = false;
        soundButton.GetComponentInChildren<Toggle>().isOn = false;
        InvalidateText();

        // Each case activates one of the four sub-panels and deactivates the other three.
        // Activating an inactive sub-panel runs its OnEnable, which reloads its toggles from the
        // save.
        switch (option) {
            case Option.GRAPHICS:
                graphicsButton.GetComponentInChildren<Toggle>().isOn = true;
                languagePanel.gameObject.SetActive(false);
                graphicsPanel.gameObject.SetActive(true);
                soundPanel.gameObject.SetActive(false);
				advancedPanel.gameObject.SetActive(false);
                break;
            case Option.SOUND:
                soundButton.GetComponentInChildren<Toggle>().isOn = true;
                languagePanel.gameObject.SetActive(false);
                graphicsPanel.gameObject.SetActive(false);
                soundPanel.gameObject.SetActive(true);
                advancedPanel.gameObject.SetActive(false);
                break;
            case Option.LANGUAGE:
                languageButton.GetComponentInChildren<Toggle>().isOn = true;
                languagePanel.gameObject.SetActive(true);
                graphicsPanel.gameObject.SetActive(false);
                soundPanel.gameObject.SetActive(false);
                advancedPanel.gameObject.SetActive(false);
                break;
            case Option.ADVANCED:
                advancedButton.GetComponentInChildren<Toggle>().isOn = true;
                languagePanel.gameObject.SetActive(false);
                graphicsPanel.gameObject.SetActive(false);
                soundPanel.gameObject.SetActive(false);
                advancedPanel.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

	/// <summary>
	/// Looks up the title key for the current page, e.g. "OptionsMenuTitle.Sound" for SOUND. It
	/// does not touch the panels, so a language change updates only the text.
	/// </summary>
	private void InvalidateText() {
        switch (option) {
            case Option.GRAPHICS:
				optionTitleTextfield.text = langManager.GetTextValue ("OptionsMenuTitle.Graphics");
				break;
			case Option.SOUND:
				optionTitleTextfield.text = langManager.GetTextValue ("OptionsMenuTitle.Sound");
				break;
			case Option.LANGUAGE:
				optionTitleTextfield.text = langManager.GetTextValue ("OptionsMenuTitle.Language");
				break;
			case Option.ADVANCED:
				optionTitleTextfield.text = langManager.GetTextValue ("OptionsMenuTitle.Advanced");
				break;
			default:
				break;
		}
	}
}
