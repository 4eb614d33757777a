/*
 * LevelManager keeps a list of Manager components and can reset them all. Each Manager registers
 * itself in Awake and subscribes to GameManager state changes, resetting whenever the state is
 * MAIN_MENU. It also runs that check in Awake and in OnEnable. An enabled Manager that starts in
 * the main menu therefore gets Reset from both calls, so Reset must tolerate repeat calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {

	#region Public

	static private LevelManager _instance;
	static public bool isActive
	{
		get
		{
			return _instance != null;
		}
	}
	/// <summary>
	/// Finds the scene's LevelManager, or creates one on a new GameObject, so Manager.Awake always
	/// has one to register with.
	/// </summary>
	static public LevelManager instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(LevelManager)) as LevelManager;
				if(_instance==null)
				{
					GameObject container = new GameObject("_levelmanager");
					_instance = container.AddComponent<LevelManager>();
				}
			}
			return _instance;
		}
	}

	public void RegisterManager (Manager value){
		registered.Add (value);
	}

	/// <summary>
	/// Resets all registered managers.
	/// </summary>
	public void ResetAllManagers ()
    {
        foreach (Manager manager in registered)
        {
            manager.Reset();
        }
	}

	#endregion

	#region UNITY

	void Start () {
	}

	void Update () {
	}

	#endregion

	#region Variables

	/// <summary>
	/// Entries are only ever added here; ResetAllManagers iterates them in registration order.
	/// </summary>
	List<Manager> registered = new List<Manager>();

	#endregion

}

public class Manager : MonoBehaviour {


    void OnEnable ()
    {
        HandleOnStateChange();
    }

	void Awake () {
		LevelManager.instance.RegisterManager(this);

		GameManager.Instance.OnStateChange += HandleOnStateChange;
        HandleOnStateChange();

    }

	void OnDestroy () {
		// Unsubscribes so GameManager does not call into a destroyed component on later state
		// changes.
		GameManager.Instance.OnStateChange -= HandleOnStateChange;
	}

	void HandleOnStateChange ()
    {
		if (GameManager.Instance.GameState == GameState.MAIN_MENU)
        {
			Reset ();
		}
	}

	///<summary>
	/// Init function called through manager.
	///</summary>
	public virtual void Reset (){
	}

}
