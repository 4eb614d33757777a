/*
 * Drives the in-game control overlay: fades its canvas in and out, shows or hides rotation, fire,
 * pause, hint and spawn controls in response to level events, and dispatches pointer presses by
 * the pressed object's name. Pressing the hint button opens a confirm dialog that, when hint ads
 * are enabled, plays a rewarded video before revealing hints; otherwise confirming reveals them
 * straight away. Dialog handlers are attached per request and detached on each outcome, so a later
 * dialog doesn't run hint logic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using SmartLocalization;

public class GameControlsGUI : BaseClass {

	public Canvas canvas;

	private static GameControlsGUI _instance;
	/// <summary>
	/// Only reports whether an instance has already been assigned; unlike instance, it never
	/// searches the scene or creates one.
	/// </summary>
	public static bool isActive{
		get { return _instance != null; }
	}

	public static GameControlsGUI instance {
		get{
			// Instance requiered for the first time.
			if(_instance == null){
				// Lazily finds a scene instance; failing that, a bare GameObject gets a new
				// component, which has none of the inspector-assigned buttons or canvas.
				_instance = FindObjectOfType(typeof(GameControlsGUI)) as GameControlsGUI;

				if(_instance == null){
					GameObject go = new GameObject("_gamecontrolsgui");
					_instance = go.AddComponent<GameControlsGUI>();
				}
			}
			return _instance;
		}
	}

	public Button ButtonRotateLeft;
	public Button ButtonRotateRight;
	public Button ButtonMirrorTypeA;
	public Button ButtonMirrorTypeB;
	public Button ButtonFireA;
	public Button ButtonFireB;
	public Button ButtonPause;
	public Button ButtonHint;
	public ButtonCameraPan buttonCameraPan;

	public StageController stageController;

	public GameObject basicControls;
	public GUISpawnControls guiSpawnControls;

	void OnEnable(){
		Hide ();
		ButtonHint.gameObject.SetActive (false);
	}

	#region override
	public override void OnLevelLoaded(){
		// Rotation buttons stay hidden until MirrorSelected shows them.
		HideControlsRotation();
		ShowControlsFire();
		
		ButtonRotateLeft.GetComponent<Image>().enabled = true;
		ButtonRotateRight.GetComponent<Image>().enabled = true;
		ButtonFireA.GetComponent<Image>().enabled = true;
	}

	public override void OnLevelCleared(){
		// Reset clears the spawn panel's built flag, so the next Show rebuilds it for the next
		// level's inventory.
		guiSpawnControls.Hide(true);
		guiSpawnControls.Reset();
		Hide();
		ButtonHint.gameObject.SetActive (false);
	}

	public override void OnLevelUnpaused(){
		Show();
	}

	public override void OnLevelPaused(){
		Hide();
	}

	public override void OnLevelExited(){
		// Cancelling this object's tweens stops a fade-in started by Show, which would otherwise
		// keep raising alpha after Hide.
		LeanTween.cancel(this.gameObject);
		Hide();
		guiSpawnControls.Reset();
		ButtonHint.gameObject.SetActive (false);
	}
	#endregion

	#region basic controls
	public void Hide(){
		// Turning off raycast blocking keeps the invisible canvas from swallowing touches.
		canvas.GetComponent<CanvasGroup> ().alpha = 0.0f;
		canvas.GetComponent<CanvasGroup> ().interactable = false;
		canvas.GetComponent<CanvasGroup> ().blocksRaycasts = false;
	}

	public void Show(){
		// Input is enabled at once while alpha tweens from 0 to 1 over 0.4 seconds.
		canvas.GetComponent<CanvasGroup>().interactable = true;
		canvas.GetComponent<CanvasGroup>().blocksRaycasts = true;
		LeanTween.value(this.gameObject, 0, 1.0f, 0.4f).setOnUpdate((float alpha) => {
			canvas.GetComponent<CanvasGroup>().alpha = alpha;
		});
	}

	public void HideBasicControls(){
		basicControls.gameObject.SetActive(false);
	}

	public void ShowBasicControls(){
		basicControls.gameObject.SetActive(true);
	}

	public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData){

		// Dispatch depends on GameObject names matching these strings exactly; renaming a button
		// in the scene silently drops it to default.
		switch(eventData.selectedObject.name){
			case "ButtonCameraPan":
				break;
			case "ButtonCameraView":
				stageController.cameraController.ViewToggle();
				break;
			case "ButtonHint":
				guiSpawnControls.DeselectAll();
				Sounds.Instance.Play(Sounds.Instance.SFXButtonGUI, false);
				// Both handlers are added before the question shows, and each handler removes
				// both, so answering detaches this request's pair.
				ConfirmDialog.instance.OnDecline += HandleOnDialogHintDecline;
				ConfirmDialog.instance.OnConfirm += HandleOnDialogHintConfirm;
				if(GameController.Instance.HintAdsEnabled())
					ConfirmDialog.instance.ShowQuestion(LanguageManager.Instance.GetTextValue("DialogQuestion.Hint"));
				else
					ConfirmDialog.instance.ShowQuestion(LanguageManager.Instance.GetTextValue("DialogQuestion.HintNoAd"));
				 break;
			case "ButtonMirrorTypeA":
				// Goes through the selection setter, so the press is ignored while the spawn panel
				// isn't interactive.
				guiSpawnControls.selectedSpawnItem = SelectedSpawnItem.MIRROR_A;
				Sounds.Instance.Play(Sounds.Instance.SFXButtonGUI, false);
				break;
			case "ButtonMirrorTypeB":
				guiSpawnControls.selectedSpawnItem = SelectedSpawnItem.MIRROR_B;
				Sounds.Instance.Play(Sounds.Instance.SFXButtonGUI, false);
				break;

			case "ButtonWarpInMovable":
				// Spawning needs the floor's spawn marker to be showing; otherwise the panel
				// shakes as feedback.
				if(stageController.floorController.spawnMarker.IsShowing){
					stageController.SpawnWarpInMovable();
					OnGUISpawnButtonDown();
					LaserCannonManager.instance.StopAllUserLaserCannons();
					ControlsSpawnDisable();
				}else{
					guiSpawnControls.AnimateDisabled();
				}
				break;
			case "ButtonWarpOutMovable":
				if(stageController.floorController.spawnMarker.IsShowing){
					stageController.SpawnWarpOutMovable();
					OnGUISpawnButtonDown();
					ControlsSpawnDisable();
				}else{
					guiSpawnControls.AnimateDisabled();
				}
				break;

			case "ButtonRotateLeft":
				guiSpawnControls.DeselectAll();
				stageController.EntityInteractiveRotateLeft();
				break;
			case "ButtonRotateRight":
				guiSpawnControls.DeselectAll();
				stageController.EntityInteractiveRotateRight();
				break;
			case "ButtonPause":
				guiSpawnControls.DeselectAll();
				GameManager.Instance.GameState = GameState.PAUSED;
				break;
			case "ButtonFireA":
				guiSpawnControls.DeselectAll();
				FloorController.instance.HighlightFloor(false);
				LaserCannonManager.instance.ToggleAllUserLaserCannons();
				// Every WarpOut in the scene is reset after toggling the cannons.
				foreach(WarpOut wo in FindObjectsOfType(typeof(WarpOut))){
					wo.Reset();
				}
				break;
			default:
				break;
		}
	}

	private void HandleOnDialogHintDecline (){
		ConfirmDialog.instance.OnDecline -= HandleOnDialogHintDecline;
		ConfirmDialog.instance.OnConfirm -= HandleOnDialogHintConfirm;

	}

	private void HandleOnDialogHintConfirm (){
		ConfirmDialog.instance.OnDecline -= HandleOnDialogHintDecline;
		ConfirmDialog.instance.OnConfirm -= HandleOnDialogHintConfirm;

		// Without hint ads, confirming is handled as a finished ad.
		if(GameController.Instance.HintAdsEnabled()){
			StartCoroutine(ShowAd());
		}else{
			HandleShowResult(ShowResult.Finished);
		}
	}

	IEnumerator ShowAd(){
		// Only when online and the ad system isn't initialised does it initialise, then poll
		// readiness every 0.1 seconds while the countdown, reduced by Time.deltaTime per check,
		// stays positive; otherwise it goes straight to the readiness check.
		if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork){
			if (!Advertisement.isInitialized){
				Advertisement.Initialize(Advertisement.gameId);
				float time = 10.0f;
				while(!Advertisement.IsReady("rewardedVideo") && time > 0){
					time -= Time.deltaTime;
					yield return new WaitForSeconds(0.1f);
				}
			}
		}
		if(Advertisement.IsReady("rewardedVideo")){
			var options = new ShowOptions {resultCallback = HandleShowResult};
			Advertisement.Show("rewardedVideo", options);
		}else{
			// If no rewarded video is ready, an error message is shown and a confirm handler is
			// attached that only detaches itself.
			ConfirmDialog.instance.ShowMessage(LanguageManager.Instance.GetTextValue("DialogMessage.InternetError"));
			ConfirmDialog.instance.OnConfirm += HandleOnDialogMessageConfirm;
		}
		yield return null;
	}

	void HandleOnDialogMessageConfirm ()
	{
		ConfirmDialog.instance.OnConfirm -= HandleOnDialogMessageConfirm;
	}

	private void HandleShowResult (ShowResult result){
		switch (result){
			// Finished hides the hint button, detaches the dialog handlers again (removing an
			// absent delegate is a no-op), reveals hints and refreshes the spawn panel, which may
			// then hide its background. Skipped and Failed only log, leaving the hint button
			// available.
			case ShowResult.Finished:
				ButtonHint.gameObject.SetActive (false);
				ConfirmDialog.instance.OnDecline -= HandleOnDialogHintDecline;
				ConfirmDialog.instance.OnConfirm -= HandleOnDialogHintConfirm;
				HintManager.instance.ShowHints();
				guiSpawnControls.Invalidate();
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				break;
		}
	}

	private void OnGUISpawnButtonDown(){
		
	}

	public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData ){
		switch(eventData.selectedObject.name ){
			default:
				break;
		}
	}

	public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData){
		// Reads lastPress rather than selectedObject, unlike the other pointer handlers.
		switch(eventData.lastPress.name){
			default:
				return;
		}
	}

	#endregion

	public void LaserFired(){
	}

	public void LaserStoped(){
	}

	public void MirrorSelected(){
		ShowControlsRotation();
	}

	public void AllMirrorsDeselected(){
		HideControlsRotation();
	}

	#region Independent controls

	public void HideControlsRotation(){
		ButtonRotateLeft.gameObject.SetActive(false);
		ButtonRotateRight.gameObject.SetActive(false);
	}

	public void ShowControlsRotation(){
		ButtonRotateLeft.gameObject.SetActive(true);
		ButtonRotateRight.gameObject.SetActive(true);
	}
	
	public void HideControlsFire(){
		Debug.Log("HideControlsFire");
		// Hides both fire buttons, while ShowControlsFire restores only ButtonFireA.
		ButtonFireA.gameObject.SetActive(false);
		ButtonFireB.gameObject.SetActive(false);
	}	
	
	public void ShowControlsFire(){
		ButtonFireA.gameObject.SetActive(true);
	}

	public void ShowControlsSpawn(){
		// Both spawn-panel calls here animate the slide.
		guiSpawnControls.Show(true);
	}

	public void HideControlsSpawn(){
		guiSpawnControls.Hide(true);
	}

	public void ControlsSpawnEnable(){
		guiSpawnControls.Enable();
	}

	public void ControlsSpawnDisable(){
	}

	public void ShowControlsPause(){
		ButtonPause.gameObject.SetActive(true);
	}

	public void HideControlsPause(){
		ButtonPause.gameObject.SetActive(false);
	}

	public void ShowButtonHint(){
		ButtonHint.gameObject.SetActive(true);
	}

	public void HideButtonHint (){
		ButtonHint.gameObject.SetActive(false);
	}
	#endregion
}
