/*
 * Shows or hides the pause panel whenever the game manager's state changes, and switches the audio
 * mixer between paused and unpaused snapshots. Awake subscribes to OnStateChange and runs the
 * handler once, so panel and audio match the state already current. OnDestroy unsubscribes and
 * restores unpaused audio. Buttons are routed by object name. Quit and exit share a confirm dialog
 * whose decline and confirm handlers are added per press and removed in the handlers.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PauseMenu : MonoBehaviour
{
    public GameObject pausePanel;
    public GameObject optionsPanel;

    public ConfirmDialog confirmDialog;

    public AudioMixerSnapshot paused;
    public AudioMixerSnapshot unpaused;

    public Text levelName;
    public Text stageName;

    public void Awake()
    {
        optionsPanel.gameObject.SetActive(false);
        GameManager.Instance.OnStateChange += HandleOnStateChange;
        HandleOnStateChange();
    }

    /// <summary>
    /// Refreshes stage and level titles from the last played level on each change, wrapping the
    /// level name in quotes. Pausing switches audio instantly; any other state hides both panels
    /// and fades back over 0.4 seconds.
    /// </summary>
    public void HandleOnStateChange()
    {
        LevelInfoXD currentLvlInfo = LevelData.LevelInfo(GameController.Instance.SaveData.lastPlayedLevelUid, string.Empty);

        stageName.text = currentLvlInfo.stageXD.Name;
        levelName.text = "\"" + currentLvlInfo.levelXD.Name + "\"";

        if (GameManager.Instance.GameState == GameState.PAUSED)
        {
            pausePanel.gameObject.SetActive(true);
            paused.TransitionTo(0f);
        }
        else
        {
            pausePanel.gameObject.SetActive(false);
            optionsPanel.gameObject.SetActive(false);
            unpaused.TransitionTo(0.4f);
        }
    }

    void OnDestroy()
    {
        unpaused.TransitionTo(0.4f);
        GameManager.Instance.OnStateChange -= HandleOnStateChange;
        // Clears the static GameManager flag that marks this menu as loaded.
        GameManager.pauseMenuLoaded = false;
    }

    public void OnPointerDown (PointerEventData eventData)
    {
        switch (eventData.selectedObject.name)
        {
            // Play and Resume only set the LEVEL state; HandleOnStateChange then hides the panels.
            case "PlayButton":
                GameManager.Instance.GameState = GameState.LEVEL;
                break;

            case "ResumeButton":
                GameManager.Instance.GameState = GameState.LEVEL;
                break;

            case "OptionsButton":
                optionsPanel.gameObject.SetActive(true);
                pausePanel.gameObject.SetActive(false);
                break;

            case "QuitButton":
                ConfirmDialog.instance.ShowQuestion(SmartLocalization.LanguageManager.Instance.GetTextValue("DialogQuestion.Quit"));
                // Handlers are added on each press; the pause panel stays hidden while the dialog
                // shows and comes back only on decline.
                ConfirmDialog.instance.OnDecline += HandleOnDialogDecline;
                ConfirmDialog.instance.OnConfirm += HandleOnDialogQuitConfirm;
                pausePanel.gameObject.SetActive(false);
                break;

            case "ExitButton":
                ConfirmDialog.instance.ShowQuestion(SmartLocalization.LanguageManager.Instance.GetTextValue("DialogQuestion.Exit"));
                ConfirmDialog.instance.OnDecline += HandleOnDialogDecline;
                ConfirmDialog.instance.OnConfirm += HandleOnDialogExitConfirm;
                pausePanel.gameObject.SetActive(false);
                break;

            case "OptionsBackButton":
                optionsPanel.gameObject.SetActive(false);
                pausePanel.gameObject.SetActive(true);
                break;

            default:
                Debug.Log("Default case");
                break;
        }
    }

    public void OnPointerUp (PointerEventData eventData)
    {
        Debug.Log("up " + eventData.selectedObject);
    }

    void HandleOnDialogDecline()
    {
        // Decline removes both confirm handlers because it cannot tell whether Quit or Exit opened
        // the dialog; removing a handler never added has no effect on a standard C# event.
        ConfirmDialog.instance.OnDecline -= HandleOnDialogDecline;
        ConfirmDialog.instance.OnConfirm -= HandleOnDialogQuitConfirm;
        ConfirmDialog.instance.OnConfirm -= HandleOnDialogExitConfirm;

        pausePanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Removes the decline handler and its own confirm handler before leaving the level.
    /// </summary>
    void HandleOnDialogQuitConfirm()
    {
        ConfirmDialog.instance.OnDecline -= HandleOnDialogDecline;
        ConfirmDialog.instance.OnConfirm -= HandleOnDialogQuitConfirm;

        LevelController.instance.ExitLevel();
    }

    void HandleOnDialogExitConfirm()
    {
        ConfirmDialog.instance.OnConfirm -= HandleOnDialogExitConfirm;
        Application.Quit();
    }
}
