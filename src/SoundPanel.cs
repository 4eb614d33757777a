/*
 * Sound options panel with paired on/off toggles for effects, music and vibration. Shortly after
 * enable it turns on the toggles for the saved choices. Each press turns the pressed toggle on,
 * derives all three settings from the ON toggles, then saves and applies them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//メニュー > オプション > サウンド設定（サウンドとバイブレーション）
public class SoundPanel : MonoBehaviour {

	public Button SoundEffectsONButton;
	public Button SoundEffectsOFFButton;

	public Button SoundMusicONButton;
	public Button SoundMusicOFFButton;

	public Button SoundVibrationONButton;
	public Button SoundVibrationOFFButton;

    public GameObject soundVibrationTitle;

	private void Awake() {

	}


	#region events

	private void OnEnable() {
        if (GameController.Instance != null) {
            // The refresh waits 0.01 seconds through CoroutineUtil.WaitForRealSeconds. It is
            // skipped entirely when there is no GameController instance.
            StartCoroutine(InvalidateWithDelay(0.01f));
        }
	}

    public IEnumerator InvalidateWithDelay(float delay) {
        yield return CoroutineUtil.WaitForRealSeconds(delay);
        Invalidate();
        yield return null;
    }

	public void OnPointerDown(PointerEventData eventData) {
        // The pressed object must have a Toggle in its children. Setting it on before SaveSettings
        // is what records the choice.
        eventData.selectedObject.GetComponentInChildren<Toggle>().isOn = true;
        SaveSettings();
	}

	public void OnPointerUp(PointerEventData eventData) {
	}
	#endregion

	/// <summary>
	/// Only sets toggles on, never off. A value outside ON and OFF leaves that pair as it is.
	/// </summary>
	private void Invalidate() {
		switch (GameController.Instance.SaveData.settings.soundFX) {
			case GameController.SoundFX.ON:
				SoundEffectsONButton.GetComponentInChildren<Toggle>().isOn = true;
				break;
			case GameController.SoundFX.OFF:
				SoundEffectsOFFButton.GetComponentInChildren<Toggle>().isOn = true;
				break;
		}

		switch (GameController.Instance.SaveData.settings.soundBGM) {
			case GameController.SoundBGM.ON:
				SoundMusicONButton.GetComponentInChildren<Toggle>().isOn = true;
				break;
			case GameController.SoundBGM.OFF:
				SoundMusicOFFButton.GetComponentInChildren<Toggle>().isOn = true;
				break;
		}

		switch (GameController.Instance.SaveData.settings.soundVibration) {
			case GameController.SoundVibration.ON:
				SoundVibrationONButton.GetComponentInChildren<Toggle>().isOn = true;
				break;
			case GameController.SoundVibration.OFF:
				SoundVibrationOFFButton.GetComponentInChildren<Toggle>().isOn = true;
				break;
		}
	}

	/// <summary>
	/// Each setting is decided by its ON toggle alone: on gives ON, anything else gives OFF. The
	/// OFF toggles are never read here.
	/// </summary>
	private void SaveSettings() {

		if (SoundEffectsONButton.GetComponentInChildren<Toggle>().isOn) {
			GameController.Instance.SaveData.settings.soundFX = GameController.SoundFX.ON;
		} else {
			GameController.Instance.SaveData.settings.soundFX = GameController.SoundFX.OFF;
		}

		if (SoundMusicONButton.GetComponentInChildren<Toggle>().isOn) {
			GameController.Instance.SaveData.settings.soundBGM = GameController.SoundBGM.ON;
		} else {
			GameController.Instance.SaveData.settings.soundBGM = GameController.SoundBGM.OFF;
		}
        if (SoundVibrationONButton.GetComponentInChildren<Toggle>().isOn) {
			GameController.Instance.SaveData.settings.soundVibration = GameController.SoundVibration.ON;
		} else {
			GameController.Instance.SaveData.settings.soundVibration = GameController.SoundVibration.OFF;
        }

		// Every press saves and reapplies all three settings together.
		GameController.Instance.Save();
		GameController.Instance.ApplySettings();
	}
}
