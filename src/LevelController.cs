/*
 * Owns the level's start and end sequence. Introduction runs a coroutine that locks input, plays
 * an optional intro camera move and animates in diamonds and laser cannons on fixed delays.
 * EnableInteraction is scheduled separately for when the camera move finishes, and it hands off to
 * the level script via SendMessage. CancelIntroduction jumps straight to the end state.
 * AllDiamondsCaught starts a slow-motion delay before declaring the level cleared, and that delay
 * is aborted if a diamond is lost or the level is exited.
 */
using UnityEngine;
using System.Collections;

public class LevelController : BaseClass {

	#region Public

	static private LevelController _instance;
	static public bool isActive
	{
		get
		{
			return _instance != null;
		}
	}
	/// <summary>
	/// Returns the scene's LevelController, creating a new GameObject with one attached when none
	/// exists, so this never returns null.
	/// </summary>
	static public LevelController instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(LevelController)) as LevelController;
				if(_instance==null)
				{
					GameObject container = new GameObject("_levelController");
					_instance = container.AddComponent<LevelController>();
				}
			}
			return _instance;
		}
	}

    #endregion

    #region Introduction
    
    public void Introduction ()
    {
        
        introductionCoroutine = IntroductionCoroutine();
         StartCoroutine(introductionCoroutine);
    }

    /// <summary>
    /// Kept so CancelIntroduction can stop this exact coroutine run.
    /// </summary>
    IEnumerator introductionCoroutine;
    IEnumerator IntroductionCoroutine ()
    {
        print("IntroductionCoroutine");

        GameController.Instance.levelIntroduction.EnableIntroductionSkip();
        GameController.Instance.stageController.interactive = false;
        GameControlsGUI.instance.guiSpawnControls.Hide(false);

        // Try to grab and adjust the intro cam
        IntroCamera  lvlIntroCam = FindObjectOfType(typeof(IntroCamera)) as IntroCamera;
        
        // Something to store the level intro timings
        Scene scene = FindObjectOfType(typeof(Scene)) as Scene;

        // Timeout for enable control
        Invoke("EnableInteraction", scene.introCameraTime + scene.introCameraTransitionDelay);

        if (lvlIntroCam != null)
        {
            // To safegaurd against replacing the main camera
            CameraStudio.Instance.cameras[0] = lvlIntroCam.gameObject;
            CameraStudio.Instance.cameras[1] = Camera.main.gameObject;
            CameraStudio.Instance.ActivateCamera(0);
        }

        // Move to Game Cam
        if (lvlIntroCam != null)
        {
            CameraStudio.Instance.TransitionToCamera(1, scene.introCameraTime, scene.introCameraTransitionDelay, LeanTweenType.easeInOutSine, LeanTweenType.easeInOutSine, true, true);
        }

        // Total time to the cannon test is introSpawnDelay + 0.2 + 0.5 + 1.25 seconds; for
        // example, with a delay of 1 that is 2.95 s.
        yield return new WaitForSeconds(scene.introSpawnDelay);
        
        // Some delay
        yield return new WaitForSeconds(0.2f);

        DiamondManager.instance.AnimateIn();

        // Some more delay
        yield return new WaitForSeconds(0.5f);

        // All guns go active
        LaserCannonManager.instance.AnimateInAllUserLaserCannons();

        // Some more delay
        yield return new WaitForSeconds(1.25f);

        // Test all guns
        LaserCannonManager.instance.TestAllUserLaserCannons();

        yield return new WaitForSeconds(0.25f);

        yield return null;
    }

    void EnableInteraction ()
    {
        
        GameController.Instance.stageController.interactive = true;
        GameControlsGUI.instance.Show();
        GameControlsGUI.instance.ShowControlsSpawn();
        GameController.Instance.levelIntroduction.Hide();
        
        // Any object named LevelScript receives Step1, which is how the LS tutorial scripts start.
        // SendMessage with default options needs a receiver on that object.
        GameObject script = GameObject.Find("LevelScript");
        if (script != null)
        {
            script.SendMessage("Step1");
        }
        
    }

    /// <summary>
    /// Cancels the pending interaction timer and the coroutine, then performs the diamond, cannon
    /// and camera steps at once. Some of these may already have run, depending on how far the
    /// coroutine got.
    /// </summary>
    public void CancelIntroduction () {

        CancelInvoke("EnableInteraction");
        StopCoroutine(introductionCoroutine);

        DiamondManager.instance.AnimateIn();
        LaserCannonManager.instance.AnimateInAllUserLaserCannons();
        LaserCannonManager.instance.TestAllUserLaserCannons();

        GameController.Instance.levelIntroduction.Hide();

        CameraStudio.Instance.Reset();
        CameraStudio.Instance.ActivateCamera(1);

        GameController.Instance.levelIntroduction.DisableIntroductionSkip();
        EnableInteraction();
    }

    #endregion

    #region Unload

    public void ExitLevel()
    {
        CameraStudio.Instance.Reset();
        print ("Exit Level " + introductionCoroutine);

        // A pending level-clear must be cancelled first; otherwise the Invoke could still fire
        // after exit and leave time slowed.
        if (levelClearedDelayActivated)
        {
            AbortLevelClearedFinal();
        }

        GameController.Instance.ExitLevel();
    }

    #endregion

    #region All Diamonds Caught

    public void AllDiamondsCaught()
    {
        LevelClearedDelayActivate();
    }

    void LevelClearedDelayActivate ()
    {
        levelClearedDelayActivated = true;
        Invoke("LevelClearedFinal", 0.2f);
        // Invoke runs on scaled time, so at 0.2 time scale the 0.2 s delay lasts about 1 real
        // second of slow motion.
        Time.timeScale = 0.2f;
    }

    void LevelClearedFinal ()
    {
        ResetTimeScale();
        GameManager.Instance.GameState = GameState.LEVEL_CLEARED;
    }

    void AbortLevelClearedFinal ()
    {
        levelClearedDelayActivated = false;
        CancelInvoke("LevelClearedFinal");
        ResetTimeScale();
    }

    void ResetTimeScale ()
    {
        Time.timeScale = 1.0f;
    }

    #endregion

    #region UNITY

    void Start () {

    }

    void Update () {

        // Debug builds only: c forces the level-cleared path, and t toggles between normal speed
        // and 0.2 time scale.
        if (Debug.isDebugBuild)
        {
            
            if (Input.GetKeyUp("c"))
            {
                LevelClearedFinal ();
                AllDiamondsCaught();
            }

            if (Input.GetKeyUp("t"))
            {
                if (Time.timeScale == 1.0f)
                {
                    Time.timeScale = 0.2f;
                } else
                {
                    Time.timeScale = 1.0f;
                }
            }

        }

        // Abort if all diamonds not caught
        if (levelClearedDelayActivated == true && !DiamondManager.instance.AllCatched) {
            AbortLevelClearedFinal();
        }

    }

    #endregion


    #region Variables

    bool levelClearedDelayActivated = false;

    #endregion

}
