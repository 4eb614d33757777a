/*
 * Turns GameManager state changes into virtual hooks that subclasses override, choosing each hook
 * from the new state together with the one before it; states the switch does not name call no
 * hook.
 */
using UnityEngine;

/// <summary>
/// Base for behaviours that follow the game state. It listens to GameManager from Awake to
/// OnDestroy and turns each state change into one hook, judged by the state it follows.
/// </summary>
public class BaseClass : MonoBehaviour {

    /// <summary>
    /// This flag is kept per instance. It is set on the first MAIN_MENU change this object hears,
    /// so OnMainMenuLoadedFirstTime runs once in its lifetime.
    /// </summary>
    bool mainMenuLoaded = false;

    void Awake()
    {
        // GameManager.Instance must already exist when Awake runs. Changes made before this object
        // subscribes are not heard.
        GameManager.Instance.OnStateChange += HandleOnStateChange;
    }

    void OnDestroy()
    {
        GameManager.Instance.OnStateChange -= HandleOnStateChange;
    }

    void HandleOnStateChange()
    {
        GameState previous = GameManager.Instance.PreviousGameState;

        switch (GameManager.Instance.GameState)
        {
            // On entering the menu the hooks run in a fixed order: the first-time hook, then
            // OnLevelExited if a level was left, then OnMainMenu.
            case GameState.MAIN_MENU:
                if (!mainMenuLoaded)
                {
                    mainMenuLoaded = true;
                    OnMainMenuLoadedFirstTime();
                }
                if (previous == GameState.LEVEL || previous == GameState.PAUSED || previous == GameState.LEVEL_CLEARED)
                {
                    OnLevelExited();
                }
                OnMainMenu();
                break;

            case GameState.LEVEL:
                // Coming back from PAUSED counts as a resume. Coming from any other state, such as
                // MAIN_MENU or LEVEL_CLEARED, counts as a fresh load.
                if (previous == GameState.PAUSED)
                    OnLevelUnpaused();
                else
                    OnLevelLoaded();
                break;

            case GameState.PAUSED:
                OnLevelPaused();
                break;

            case GameState.LEVEL_CLEARED:
                OnLevelCleared();
                break;
        }
    }

    public virtual void OnMainMenu() {}
    public virtual void OnMainMenuLoadedFirstTime() {}
    public virtual void OnLevelExited() {}
    public virtual void OnLevelLoaded() {}
    public virtual void OnLevelUnpaused() {}
    public virtual void OnLevelPaused() {}
    public virtual void OnLevelCleared() {}
}
