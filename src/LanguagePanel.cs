/*
 * Language picker that keeps one toggle on for the chosen language. The language field holds the
 * current code: it is loaded from the save on enable, replaced by a button press, and mirrored
 * onto the toggles by Invalidate. After each press the code is sent to LanguageManager and written
 * to the save.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SmartLocalization;

public class LanguagePanel : MonoBehaviour {

	/// <summary>
	/// Code of the current choice; it stays null until OnEnable finds a GameController instance.
	/// </summary>
	private string language;

    public Button englishButton;
    public Button japaneseButton;
	public Button germanButton;
	public Button italianButton;

	public Button koreanButton;
	public Button chineseButton;

	public Button spanishButton;
	public Button russianButton;
	public Button frenchButton;
	public Button portugueseButton;


	private void Awake() {
        
	}


    private void OnEnable() {
        // Without a GameController instance, the field keeps its previous value and the toggles
        // are left as they were.
        if (GameController.Instance != null) {

			language = GameController.Instance.SaveData.language;
            Invalidate();
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
	}

	public void OnPointerUp(PointerEventData eventData) {
		// Each case maps a button name to the code that Invalidate checks. For example,
		// "PortugueseButton" yields "pt-BR" and turns on portugueseButton's toggle.
		switch (eventData.selectedObject.name) {
            case "EnglishButton":
                language = "en";
                Invalidate();
                break;
            case "JapaneseButton":
                language = "ja";
                Invalidate();
                break;
			case "KoreanButton":
				language = "ko";
				Invalidate();
				break;
			case "PortugueseButton":
				language = "pt-BR";
				Invalidate();
				break;
			case "FrenchButton":
				language = "fr-FR";
				Invalidate();
				break;
			case "SpanishButton":
				language = "es-ES";
				Invalidate();
				break;
			case "GermanButton":
				language = "de";
				Invalidate();
				break;
			case "ItalianButton":
				language = "it";
				Invalidate();
				break;
			case "ChineseButton":
				language = "zh-CN";
				Invalidate();
				break;
			case "RussianButton":
				language = "ru";
				Invalidate();
				break;
			default:
				break;
		}

		// This runs for any pressed object, including one that matches no case. In that case the
		// unchanged code is applied and saved again.
		UpdateLanguageSetting(language);
	}

	private void Invalidate() {
        // All toggles are cleared first so that only one stays on.
        englishButton.GetComponentInChildren<Toggle>().isOn = false;
        japaneseButton.GetComponentInChildren<Toggle>().isOn = false;
		russianButton.GetComponentInChildren<Toggle>().isOn = false;
		frenchButton.GetComponentInChildren<Toggle>().isOn = false;
		koreanButton.GetComponentInChildren<Toggle>().isOn = false;
		portugueseButton.GetComponentInChildren<Toggle>().isOn = false;
		spanishButton.GetComponentInChildren<Toggle>().isOn = false;
		germanButton.GetComponentInChildren<Toggle>().isOn = false;
		italianButton.GetComponentInChildren<Toggle>().isOn = false;
		chineseButton.GetComponentInChildren<Toggle>().isOn = false;

        // Codes must match those set in OnPointerUp exactly.
        switch (language) {
            case "en":
				englishButton.GetComponentInChildren<Toggle>().isOn = true;
                break;
            case "ja":
				japaneseButton.GetComponentInChildren<Toggle>().isOn = true;
                break;
			case "fr-FR":
				frenchButton.GetComponentInChildren<Toggle>().isOn = true;
				break;
			case "ru":
				russianButton.GetComponentInChildren<Toggle>().isOn = true;
				break;
			case "es-ES":
				spanishButton.GetComponentInChildren<Toggle>().isOn = true;
				break;
			case "de":
				germanButton.GetComponentInChildren<Toggle>().isOn = true;
				break;
			case "it":
				italianButton.GetComponentInChildren<Toggle>().isOn = true;
				break;
			case "ko":
				koreanButton.GetComponentInChildren<Toggle>().isOn = true;
				break;
			case "pt-BR":
				portugueseButton.GetComponentInChildren<Toggle>().isOn = true;
				break;
			case "zh-CN":
				chineseButton.GetComponentInChildren<Toggle>().isOn = true;
				break;
			// A code with no case here leaves every toggle off after the clearing above.
			default:
				break;
		}
	}

    /// <summary>
    /// Applies the code through LanguageManager, then stores it in SaveData.language and saves, so
    /// the next OnEnable restores this choice.
    /// </summary>
    private void UpdateLanguageSetting(string countryCode) {
        LanguageManager.Instance.ChangeLanguage(countryCode);

        GameController.Instance.SaveData.language = countryCode;
        GameController.Instance.Save();
    }
}
