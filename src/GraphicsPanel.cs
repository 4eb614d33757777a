/*
 * Edits graphics quality and screen resolution. On enable it turns on the toggles that match the
 * saved settings. Each press turns the pressed button's toggle on, then SaveSettings reads all
 * toggles back into GameController.Instance.SaveData.settings, saves and applies them. The toggles
 * are the only input to SaveSettings, so a press must set its toggle before saving.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//メニュー > オプション > 画質・解像度
public class GraphicsPanel : MonoBehaviour {

	private string language;

	public Button GraphicLowButton;
	public Button GraphicNormalButton;
	public Button GraphicHighButton;

	public Button GraphicResolution1Button;
	public Button GraphicResolution2Button;
	public Button GraphicResolution3Button;

    public Button GraphicBloom1Button;
    public Button GraphicBloom2Button;
    public Button GraphicBloom3Button;

    private void Awake() {

	}


	#region events

	private void OnEnable() {
        if (GameController.Instance != null) {
            // Invalidate runs 0.01 seconds later rather than now. The isActiveAndEnabled check at
            // its top covers the panel being disabled during that wait.
            Invoke("Invalidate", 0.01f);
        }
	}

	public void OnPointerDown(PointerEventData eventData) {
        Debug.Log ("! " + eventData.selectedObject.name);
        // The pressed object must have a Toggle among its children, or this line throws a
        // NullReferenceException before anything is saved.
        eventData.selectedObject.GetComponentInChildren<Toggle>().isOn = true;
        switch (eventData.selectedObject.name) {
			case "GraphicsLowButton":
			    break;
			case "GraphicsNormalButton":
                break;
            case "GraphicsHighButton":
				break;
			default:
				break;
		}

        SaveSettings();
	}

	public void OnPointerUp(PointerEventData eventData) {
	}
	#endregion

	/// <summary>
	/// Only turns the matching toggles on and never turns any off. A quality or resolution value
	/// outside the listed cases leaves its toggles unchanged.
	/// </summary>
	private void Invalidate() {
        if ( !isActiveAndEnabled ) { return; }
        
        switch (GameController.Instance.SaveData.settings.graphicsQuality) {
            case GameController.GraphicsQuality.LOW:
                GraphicLowButton.GetComponentInChildren<Toggle>().isOn = true;
                break;
            case GameController.GraphicsQuality.NORMAL:
                GraphicNormalButton.GetComponentInChildren<Toggle>().isOn = true;
                break;
            case GameController.GraphicsQuality.HIGH:
                GraphicHighButton.GetComponentInChildren<Toggle>().isOn = true;
                break;
		}

		switch (GameController.Instance.SaveData.settings.screenResolution) {
			case GameController.ScreenResolution.W1280x720:
                GraphicResolution1Button.GetComponentInChildren<Toggle>().isOn = true;
                break;
			case GameController.ScreenResolution.W1920x1080:
                GraphicResolution2Button.GetComponentInChildren<Toggle>().isOn = true;
                break;
			case GameController.ScreenResolution.W2560x1440:
                GraphicResolution3Button.GetComponentInChildren<Toggle>().isOn = true;
                break;
		}
	}

	/// <summary>
	/// Each later check overwrites an earlier one, so if several quality toggles are on, High wins
	/// over Normal and Normal over Low; resolution works the same way. If no toggle in a group is
	/// on, the stored value is kept.
	/// </summary>
	private void SaveSettings() {

		if (GraphicLowButton.GetComponentInChildren<Toggle>().isOn)
		    GameController.Instance.SaveData.settings.graphicsQuality = GameController.GraphicsQuality.LOW;
		if (GraphicNormalButton.GetComponentInChildren<Toggle>().isOn)
		    GameController.Instance.SaveData.settings.graphicsQuality = GameController.GraphicsQuality.NORMAL;
		if (GraphicHighButton.GetComponentInChildren<Toggle>().isOn)
		    GameController.Instance.SaveData.settings.graphicsQuality = GameController.GraphicsQuality.HIGH;

		if (GraphicResolution1Button.GetComponentInChildren<Toggle>().isOn)
			GameController.Instance.SaveData.settings.screenResolution = GameController.ScreenResolution.W1280x720;
		if (GraphicResolution2Button.GetComponentInChildren<Toggle>().isOn)
			GameController.Instance.SaveData.settings.screenResolution = GameController.ScreenResolution.W1920x1080;
		if (GraphicResolution3Button.GetComponentInChildren<Toggle>().isOn)
			GameController.Instance.SaveData.settings.screenResolution = GameController.ScreenResolution.W2560x1440;

		// Every press persists and then applies the settings, even when no value changed.
		GameController.Instance.Save();
		GameController.Instance.ApplySettings();
    }
}
