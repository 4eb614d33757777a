/*
 * Holds the current game state in a lazily created singleton that is not tied to a scene and
 * broadcasts every assignment through OnStateChange. Assigning a state records the previous one
 * and adjusts the time scale. For PAUSED it also loads the pause menu scene additively the first
 * time, before listeners run.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

// Custom event handler delegate type
public delegate void OnStateChangeHandler();

public enum GameState
{
	MAIN_MENU,
	LEVEL,
	LEVEL_CLEARED,
	PAUSED
}


public class GameManager  {
	
	private static GameManager _instance;
	
	public event OnStateChangeHandler OnStateChange;
	
	private GameState gameState;
	public GameState GameState 
	{
		get
		{
			return gameState; 
		}
		set 
		{ 
			previousGameState = gameState;
			gameState = value;
			// The event fires after these side effects, even when the new state equals the old
			// one.
			switch (value)
			{
				case GameState.PAUSED:
				{
						if (pauseMenuLoaded == false)
						{
		                	Application.LoadLevelAdditive("PauseMenu");
							pauseMenuLoaded = true;
						}
						Time.timeScale = 0f;
				}
                break;

                case GameState.LEVEL:
                {
                    // Restores time scale on resume or menu entry; the paused state sets it to zero.
                    Time.timeScale = 1f;
                }
                break;

                case GameState.MAIN_MENU:
                {
                    Time.timeScale = 1f;
                }
                break;
			}
			
			if (OnStateChange != null)
				OnStateChange();
		}
	}
	
    private GameState previousGameState;
	public GameState PreviousGameState
	{
		get
		{
			return previousGameState;
		}
	}
	
	
	public static GameManager Instance
		
	{
			get
			{
				// First access creates the manager and, unless the current scene is MainAssets,
				// loads that scene additively.
				if (_instance == null)
				{
					_instance = new GameManager();
					if (Application.loadedLevelName != "MainAssets")
					{
						Application.LoadLevelAdditive("MainAssets");
					}
				}
				return _instance;
			}
	}
	protected GameManager()
	{ 
	}
	
	public static bool initialized = false;
	public static bool pauseMenuLoaded;
}
