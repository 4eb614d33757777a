/*
 * Runs the main menu as a small state machine. Named button presses in OnPointerDown call SetState
 * to go forward or TransitionToStateBack to go back. Each transition animates panels in or out,
 * plays a swoosh and moves the menu camera to a named state. InitToState picks the first screen
 * without a camera move, and Start deactivates all five panels. A shared timer, re-armed on each
 * transition, swallows back requests that arrive within half a second of one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MenuController : MonoBehaviour
{
    public MainMenuCamera cam;
    public StageSelectPanel stageSelectPanel;
    public LevelSelectPanel levelSelectPanel;
    public OptionsPanel optionsPanel;
    public MainMenuPanel mainMenuPanel;
    public CreditsPanel creditsPanel;
    public CanvasInit canvasInit;
    /// <summary>
    /// Seconds a back request is blocked; copied into backButtonTimer by SetState and
    /// TransitionToStateBack.
    /// </summary>
    private float backButtonDelay = 0.5f;

    public enum State
    {
        NullState,
        MAIN,
        OPTIONS,
        LEVEL_SELECT,
        STAGE_SELECT,
        CREDITS
    }
    public State state;

    /// <summary>
    /// Filled lazily on the first read of Instance by searching the scene; while no MenuController
    /// exists it stays null and the search repeats on every read.
    /// </summary>
    static private MenuController _instance = null;
    public static MenuController  Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType(typeof(MenuController)) as MenuController;
            }
           
            return _instance;
        }
    }
    
    /// <summary>
    /// Counts down by frame time in Update and may go negative; back requests act only once it is
    /// at or below zero. Example: SetState at t=0, back press at t=0.3 still sees 0.2 and is
    /// swallowed.
    /// </summary>
    private float backButtonTimer;

    void Start()
    {
        HideAllPanels();
    }

    void Update ()
    {
        backButtonTimer -= Time.deltaTime;
    }

    /// <summary>
    /// With MainMenuEntryState.endCredits set, the flag is cleared and the menu moves forward to
    /// stage select. Otherwise state is set to MAIN directly rather than through SetState, so the
    /// back timer is not re-armed.
    /// </summary>
    public void CreditsSlideComplete ()
    {
        Sounds.Instance.Play(Sounds.Instance.SFXCameraSwooshBack);
        creditsPanel.AnimateOut();
        if (MainMenuEntryState.endCredits)
        {
            MainMenuEntryState.endCredits = false;
            SetState(MenuController.State.STAGE_SELECT);
        }
        else
        {
            cam.TransitionToState("Back");
            state = MenuController.State.MAIN;
        }
    }

    /// <summary>
    /// Unknown names leave state unchanged but still schedule HideCanvasInit. Invoke finds the
    /// method by its string name, so renaming HideCanvasInit silently stops the call.
    /// </summary>
    public void InitToState(string value)
    {
        switch (value)
        {
        case "MainMenu":
            mainMenuPanel.AnimateIn(0.8f);
            state = MenuController.State.MAIN;
            break;
            
        case "StageSelect":
            stageSelectPanel.AnimateIn(0.8f);
            state = MenuController.State.STAGE_SELECT;
            break;

        // The main panel is animated in under credits because closing credits via
        // CreditsSlideComplete sets MAIN without animating the main panel.
        case "Credits":
            state = MenuController.State.CREDITS;
            mainMenuPanel.AnimateIn(0.8f);
            creditsPanel.AnimateIn(0.8f);
            creditsPanel.AnimateSlide();
            break;
        }

        Invoke("HideCanvasInit", 0.1f);
    }

    public void SetState(MenuController.State value)
    {
        // Arms the back guard, so a back press within backButtonDelay of a forward move does
        // nothing.
        backButtonTimer = backButtonDelay;

        switch (value)
        {
        // MAIN plays no sound and moves no camera; it only animates the main panel in.
        case MenuController.State.MAIN:
            mainMenuPanel.AnimateIn(0.8f);
            break;
            
        case MenuController.State.STAGE_SELECT:
            Sounds.Instance.Play(Sounds.Instance.SFXCameraSwoosh1);
            mainMenuPanel.AnimateOut();
            stageSelectPanel.AnimateIn(0.8f);
            cam.TransitionToState("StageSelect");
            break;
            
        case MenuController.State.OPTIONS:
            Sounds.Instance.Play(Sounds.Instance.SFXCameraSwoosh1);
            // The main panel stays up under options; going back from OPTIONS animates it in again
            // with zero delay.
            optionsPanel.AnimateIn(0.8f);
            cam.TransitionToState("Options");
            break;
            
        case MenuController.State.CREDITS:
            Sounds.Instance.Play(Sounds.Instance.SFXCameraSwoosh1);
            creditsPanel.AnimateIn(0.8f);
            creditsPanel.AnimateSlide();
            cam.TransitionToState("Credits");
            break;
            
        case MenuController.State.LEVEL_SELECT:
            Sounds.Instance.Play(Sounds.Instance.SFXCameraSwoosh1);
            levelSelectPanel.AnimateIn(0.8f);
            stageSelectPanel.AnimateOut();
            cam.TransitionToState("LevelSelect");
            break;
        }
        
        // Written for every value, including NullState, which matches no case above.
        state = value;
    }

    void HideCanvasInit ()
    {
        canvasInit.Hide();
    }

    /// <summary>
    /// Returns true when the request is consumed, including when swallowed by the timer, and false
    /// only from MAIN. The timer is re-armed before the switch, so even a press at MAIN starts a
    /// new half-second block.
    /// </summary>
    public bool TransitionToStateBack ()
    {
        if (backButtonTimer > 0f)
        {
            return true;
        }
        backButtonTimer = backButtonDelay;

        switch (state)
        {
        case MenuController.State.MAIN:
            return false;
            
        case MenuController.State.STAGE_SELECT:
            mainMenuPanel.AnimateIn(0f);
            stageSelectPanel.AnimateOut();
            cam.TransitionToState("Back");
            state = MenuController.State.MAIN;
            break;

        case MenuController.State.OPTIONS:
            mainMenuPanel.AnimateIn(0f);
            optionsPanel.AnimateOut();
            cam.TransitionToState("Back");
            state = MenuController.State.MAIN;
            break;
            
        case MenuController.State.CREDITS:
            // CreditsSlideComplete plays the swoosh back itself.
            CreditsSlideComplete();
            return true;
            
        // Level select steps back to stage select, not to main, using its own camera state name.
        case MenuController.State.LEVEL_SELECT:
            cam.TransitionToState("LevelSelectBackButton");
            state = MenuController.State.STAGE_SELECT;
            stageSelectPanel.AnimateIn(0.8f);
            levelSelectPanel.AnimateOut();
            break;
        }

        // Reached by STAGE_SELECT, OPTIONS, LEVEL_SELECT and NullState; NullState matches no case
        // yet still plays the sound.
        Sounds.Instance.Play(Sounds.Instance.SFXCameraSwooshBack);
        return true;
    }

    /// <summary>
    /// Dispatches on the selected object's name, so scene button names must match these strings
    /// exactly; an unmatched name only logs.
    /// </summary>
    public void OnPointerDown (PointerEventData eventData)
    {
        switch (eventData.selectedObject.name)
        {
            case "NewButton":
                GameController.Instance.LoadLevel("IOYEM");
                break;

            case "ContinueButton":
                // Continue walks stages and levels in data order and loads the first level that is
                // unlocked but not completed; the return skips the fallback below.
                foreach (StageXD stage in LevelData.levels.StageXD)
                {
                    foreach (LevelXD level in stage.LevelXD)
                    {
                        if (!GameController.Instance.SaveData.completedLevels.Contains(level.Uid) &&
                            GameController.Instance.SaveData.unlockedLevels.Contains(level.Uid))
                        {
                            GameController.Instance.LoadLevel(level.Uid);
                            return;
                        }
                    }
                }
                //In the case of a full completion player has access to all levels.
                GameController.Instance.LoadLevel(GameController.Instance.SaveData.lastPlayedLevelUid);
                break;

            case "StageSelectButton":
                SetState(MenuController.State.STAGE_SELECT);
                break;

            case "OptionsButton":
                SetState(MenuController.State.OPTIONS);
                break;

            case "ExitButton":
                break;
            
            case "CreditsButton":
                SetState(MenuController.State.CREDITS);
                break;
            
            // The four back buttons ignore TransitionToStateBack's result, so a press at MAIN has
            // no effect.
            case "CreditsBackButton":
                TransitionToStateBack();
                break;

            case "BackButton":
                break;

            case "OptionsBackButton":
                TransitionToStateBack();
                break;

            case "StageSelectBackButton":
                TransitionToStateBack();
                break;

            case "LevelSelectBackButton":
                TransitionToStateBack();
                break;

            default:
            Debug.Log("Default case");
                break;
        }
    }

    public void OnPointerUp (PointerEventData eventData)
    {
    }

    /// <summary>
    /// Moves forward from stage select to level select, which also re-arms the back timer through
    /// SetState.
    /// </summary>
    public void StageSelected ()
    {
        SetState(MenuController.State.LEVEL_SELECT);
    }

    /// <summary>
    /// Deactivates the five panel GameObjects at once, with no animation.
    /// </summary>
    void HideAllPanels ()
    {
        stageSelectPanel.gameObject.SetActive(false);
        levelSelectPanel.gameObject.SetActive(false);
        optionsPanel.gameObject.SetActive(false);
        mainMenuPanel.gameObject.SetActive(false);
        creditsPanel.gameObject.SetActive(false);
    }
}
