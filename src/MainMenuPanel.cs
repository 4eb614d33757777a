/*
 * At start, shows either the new-game button or the continue button, depending on the saved last
 * level. The exit button opens a confirm dialog; its confirm handler quits the application and its
 * decline handler only detaches.
 */
using UnityEngine;
using UnityEngine.EventSystems;

//メニュー > メインメニュー
public class MainMenuPanel : MMPanel
{
    public GameObject newButton;
    public GameObject continueButton;

    public ConfirmDialog confirmDialog;

	//ゲーム開始の処理? 物によってはAwakenでも初期化処理を書く必要があるかもしれない
	public void Awake() {
		GameManager.Instance.OnStateChange += HandleOnStateChange;
	}

	private void Start() {
        // A null or empty last-played uid means no level has been played yet.
        if ( string.IsNullOrEmpty( GameController.Instance.SaveData.lastPlayedLevelUid ) ) {
            // 新規なので「最初から」表示
            newButton.SetActive( true );
            continueButton.SetActive( false );
        } else {
            newButton.SetActive( false );
            continueButton.SetActive( true );
        }
    }

	public void HandleOnStateChange() {
	}

    public void OnPointerDown(PointerEventData eventData) {
        switch (eventData.selectedObject.name) {
			case "ExitButton":
                confirmDialog.ShowQuestion( SmartLocalization.LanguageManager.Instance.GetTextValue( "DialogQuestion.Exit" ));
			// Both handlers are attached on each press, and each handler removes both. After an
			// answer, the dialog no longer calls back into this panel.
			confirmDialog.OnDecline += HandleOnDialogDecline;
			confirmDialog.OnConfirm += HandleOnDialogExitConfirm;
				break;
			default:
				break;
		}
	}

    public void OnPointerUp(PointerEventData eventData) { }

    void HandleOnDialogDecline() {
		confirmDialog.OnDecline -= HandleOnDialogDecline;
		confirmDialog.OnConfirm -= HandleOnDialogExitConfirm;
	}

    void HandleOnDialogExitConfirm() {
		confirmDialog.OnDecline -= HandleOnDialogDecline;
		confirmDialog.OnConfirm -= HandleOnDialogExitConfirm;
		Application.Quit (); //ゲーム終了
	}
}
