/*
 * Persistent game-wide controller that owns the player's save data and reacts to game state
 * changes. Awake registers it as the instance, keeps its root object alive across scene loads and
 * subscribes to the GameManager state event; OnEnable then loads or creates the save file and
 * applies the graphics and audio settings. Each state change toggles the controllers object, and a
 * level clear records unlocks and completions, plays a clear sound and saves. LoadLevel,
 * LevelClearedContinue and ExitLevel drive scene loading, and LoadLevel saves the last-played
 * level before its asynchronous load starts.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Audio;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using SmartLocalization;



public class GameController : MonoBehaviour {

	/// <summary>
	/// Set once any level load has started; nothing in this class resets it.
	/// </summary>
	private bool _anyLevelLoaded = false;
	public bool anyLevelLoaded
	{
		get{ return _anyLevelLoaded; }
	}

    public AudioMixerGroup audioMixerSFX;
    public AudioMixerGroup audioMixerBGM;

    private static GameController _instance = null;
    /// <summary>
    /// Searches the scene when accessed before Awake has assigned the instance; Awake then
    /// overwrites the cached value with itself.
    /// </summary>
    public static GameController Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType(typeof(GameController)) as GameController;

            return _instance;
        }
    }

    public GameObject controllers;
    public StageController stageController;

    public LoadingScreen loadingScreen;
    public LevelIntroduction levelIntroduction;

    /// <summary>
    /// Screen size captured in Awake and used by ApplySettings as the base to scale from; the
    /// 1920x1080 defaults only hold until Awake runs.
    /// </summary>
    public class NativeScreenResolution
    {
        public int width = 1920;
        public int height = 1080;
    }
    public NativeScreenResolution nativeScreenResolution = new NativeScreenResolution();

    /// <summary>
    /// State seen on the previous event, kept here so that resuming from PAUSED into LEVEL does not
    /// rerun the level introduction.
    /// </summary>
    private GameState previousGameState;

    #region GameData

    public LevelXD lastPlayedLevel;
    public StageXD lastPlayedStage;

    protected GameController() {}

    /// <summary>
    /// Replaced as a whole by Load when a save file deserializes.
    /// </summary>
    [SerializeField]
    private GameData saveData = new GameData();


    public GameData SaveData
    {
        get { return saveData; }
    }

    #endregion


    /// <summary>
    /// Runs before OnEnable, so the cleared unlock list and the system-derived language only
    /// survive when no save file loads; a successful Load replaces the entire GameData.
    /// </summary>
    void Awake()
    {
        this.SaveData.unlockedLevels.Clear();

        this.SaveData.language = SystemLanguageToSmartLocalizationString();
        Debug.Log("GameController Created");
        _instance = this;
        DontDestroyOnLoad(transform.root.gameObject);
        // Reading GameManager.Instance here may create it, which additively loads MainAssets
        // unless that is the current scene.
        GameManager.Instance.OnStateChange += HandleOnStateChange;

        nativeScreenResolution.width = Screen.width;
        nativeScreenResolution.height = Screen.height;

    }

    public string hotloadLevelUid = string.Empty;

    static Dictionary<string, int> cn = new Dictionary<string, int>() { };
    void HandleOnStateChange()
    {
        // The saved language is reapplied on every state change before the new state is handled.
        SmartLocalization.LanguageManager.Instance.ChangeLanguage(this.saveData.language);

        switch (GameManager.Instance.GameState)
        {
            case GameState.MAIN_MENU:
                {
                    controllers.SetActive(false);


	
                }
                break;

            case GameState.LEVEL_CLEARED:
			{
				EntityInteractiveController.instance.DeselectAllEntities();
				controllers.SetActive(false);
				
				bool saveDataChanged = false;
				
				// The cleared level itself joins the unlock list if it was missing, which marks
				// the data for saving.
				if (!SaveData.unlockedLevels.Contains(saveData.lastPlayedLevelUid))
				{
					saveData.unlockedLevels.Add(saveData.lastPlayedLevelUid);
					saveDataChanged=true;
				}
				// Works out the level after the one just cleared; both indices start at 0, so
				// moving to a new stage lands on its first level. Example: level index 4 of 5 in
				// stage 1 of 3 gives stage 2, level 0, while level index 2 of 5 gives stage 1,
				// level 3.
				int nextStageNumber=0;
				int nextLevelNumber = 0;
				LevelInfoXD levelInfoXD = LevelData.LevelInfo(saveData.lastPlayedLevelUid, string.Empty);
				Debug.Log("this level "+levelInfoXD.levelXD.Name);
				nextStageNumber=levelInfoXD.stageNumber;
				if (levelInfoXD.levelNumber+1 == levelInfoXD.totalLevelsInStage && levelInfoXD.stageNumber < levelInfoXD.totalStages-1)
				{
					nextStageNumber++;
				}
				else if (levelInfoXD.levelNumber < levelInfoXD.totalLevelsInStage-1)
				{
					nextLevelNumber = levelInfoXD.levelNumber+1;
				}
				
				Scene scene = FindObjectOfType(typeof(Scene)) as Scene;
				// A clear sound plays only when the scene has a Scene component with
				// levelClearedSound set.
				if (scene != null && scene.levelClearedSound == true)
				{
					// Stage RIGST plays one fixed clip; stage ARBLP and every other stage
					// alternate between their own two clips, with endingSound flipping between 1
					// and 2 after each play.
					if (levelInfoXD.stageXD.Uid == "RIGST")
					{
						Sounds.Instance.Play(Sounds.Instance.SFXLevelClearCave, false);
					}
					if (levelInfoXD.stageXD.Uid == "ARBLP")
					{
						if (endingSound == 1)
						{
							Sounds.Instance.Play(Sounds.Instance.SFXLevelClearSunset1, false);
							endingSound = 2;
						}
						else
						{
							Sounds.Instance.Play(Sounds.Instance.SFXLevelClearSunset2, false); 
							endingSound = 1;
						}
					}
					if (levelInfoXD.stageXD.Uid != "RIGST" && levelInfoXD.stageXD.Uid != "ARBLP")
					{	
						if (endingSound == 1)
						{
							Sounds.Instance.Play(Sounds.Instance.SFXLevelClear1, false); 
							endingSound = 2;
						}
						else
						{
							Sounds.Instance.Play(Sounds.Instance.SFXLevelClear2, false); 
							endingSound = 1;
						}
					}

				}
				// The next level is unlocked when its stage pack was purchased, or when the
				// stage's Free field is the string "true" and the level is not yet unlocked.
				StageXD stageCheck = LevelData.levels.StageXD[nextStageNumber];
				
				if (SaveData.purchasedStagePacks.Contains(stageCheck.Uid)
				|| (stageCheck.Free=="true" && !SaveData.unlockedLevels.Contains(stageCheck.LevelXD[nextLevelNumber].Uid)) )
				{
					saveData.unlockedLevels.Add(stageCheck.LevelXD[nextLevelNumber].Uid);
					Debug.Log("Unlock uid "+stageCheck.LevelXD[nextLevelNumber].Uid);

				}
				
				// Completion is recorded once per level uid; the file is written only when the
				// cleared level was newly unlocked or newly completed.
				if (!SaveData.completedLevels.Contains(saveData.lastPlayedLevelUid))
				{
					saveData.completedLevels.Add(saveData.lastPlayedLevelUid);
					saveDataChanged=true;
				}
				
				if (saveDataChanged)
				{
					Save();
					
				}	


			}
			break;

            case GameState.LEVEL:
			{
				controllers.SetActive(true);
				// Skipped when coming back from pause, so a resumed level is not introduced again.
				if (previousGameState != GameState.PAUSED)
				{
					OnLevelLoaded();
				}
			}
                break;


            case GameState.PAUSED:
            {
                controllers.SetActive(false);
            }
		break;
        }

        // Recorded after the switch so the next event can compare against it.
        this.previousGameState = GameManager.Instance.GameState;
    }

    void OnLevelLoaded()
    {
        // Calls the level controller's Introduction method by name after a short delay.
        LevelController.instance.Invoke("Introduction", 0.01f);
    }



    void OnEnable()
    {

        // A missing or unreadable save file is replaced on disk with the current in-memory data:
        // the defaults plus what Awake set.
        if (!Load())
            Save();


        // On a first run the graphics tier follows the native screen size: 1920x1080 or smaller
        // gets LOW, anything larger in either dimension gets NORMAL.
        if (this.saveData.firstRun == true)
        {
			if (this.nativeScreenResolution.width <= 1920 && this.nativeScreenResolution.height <= 1080)
            {
                this.saveData.settings.graphicsQuality = GameController.GraphicsQuality.LOW;
            }
            else
            {
                this.saveData.settings.graphicsQuality = GameController.GraphicsQuality.NORMAL;
            }
            ApplySettings();


        }

        // Cleared in memory only; it reaches disk with the next Save.
        this.saveData.firstRun = false;
        // Settings are applied again a tenth of a second later, whether or not this was a first
        // run.
        Invoke("ApplySettings", 0.1f);
    }


    public enum CameraView
    {
        NullState,
        View3D,
        View2D,
    }

    public enum SoundFX
    {
        NullState,
        ON,
        OFF,
    }

    public enum SoundBGM
    {
        NullState,
        ON,
        OFF,
    }

    public enum SoundVibration
    {
        NullState,
        ON,
        OFF,
    }

    public enum GraphicsQuality
    {
        NullState,
        LOW,
        NORMAL,
        HIGH,
    }
    public enum ScreenResolution
    {
        NullState,
        W1280x720,
        W1920x1080,
        W2560x1440,
    }

    /// <summary>
    /// Player options stored inside GameData; these defaults apply to a new save.
    /// </summary>
    [System.Serializable]
    public class Settings
    {

        public GraphicsQuality graphicsQuality = GraphicsQuality.NORMAL;
        public ScreenResolution screenResolution = ScreenResolution.W1280x720;
        public SoundFX soundFX = SoundFX.ON;
        public SoundBGM soundBGM = SoundBGM.ON;
        public SoundVibration soundVibration = SoundVibration.ON;
        public CameraView cameraView = CameraView.View3D;


    }
    /// <summary>
    /// Everything persisted to disk through BinaryFormatter, so each type it holds must be
    /// serializable and listed in SaveDataBinder.
    /// </summary>
    [System.Serializable]
    public class GameData
    {
        public string language;
        public string lastPlayedStageUid;
        public string lastPlayedLevelUid;
        public List<string> purchasedStagePacks = new List<string>();
        public List<string> unlockedLevels = new List<string>();
        public List<string> completedLevels = new List<string>();
        public List<string> completedStages = new List<string>();
        public List<string> clickedStages = new List<string>();
        public Settings settings = new Settings();
        public bool firstRun = true;
	
    }

    /// <summary>
    /// Restricts deserialization to the listed save types. Type.GetType with throwOnError false
    /// yields null for unknown names, and both that case and any unlisted type raise
    /// SerializationException, which Load turns into a false result.
    /// </summary>
    sealed class SaveDataBinder : SerializationBinder
    {
        static readonly System.Type[] allowedTypes = new System.Type[]
        {
            typeof(GameData), typeof(Settings), typeof(List<string>), typeof(string), typeof(string[]),
            typeof(GraphicsQuality), typeof(ScreenResolution), typeof(SoundFX),
            typeof(SoundBGM), typeof(SoundVibration), typeof(CameraView)
        };

        public override System.Type BindToType(string assemblyName, string typeName)
        {
            System.Type type = System.Type.GetType(typeName + ", " + assemblyName, false);
            if (type == null || System.Array.IndexOf(allowedTypes, type) < 0)
                throw new SerializationException("Unexpected type in save data: " + typeName);
            return type;
        }
    }

    /// <summary>
    /// Overwrites the save file in the persistent data folder with the current GameData.
    /// </summary>
    public void Save()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = File.Create(Application.persistentDataPath + "/laserixSaveData.dat");
        bf.Serialize(file, this.saveData);
        file.Close();
    }

	
	/// <summary>
	/// Always reports true.
	/// </summary>
	public bool HintAdsEnabled()
	{
		return true;
	}


	
    public bool Load()
    {
        // Returns false when the file is missing or cannot be read as GameData; the binder refuses
        // any other type.
        if (File.Exists(Application.persistentDataPath + "/laserixSaveData.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SaveDataBinder();
            FileStream file = File.Open(Application.persistentDataPath + "/laserixSaveData.dat", FileMode.Open);
            try
            {
                this.saveData = (GameData)bf.Deserialize(file);
            }
            catch (SerializationException)
            {
                return false;
            }
            finally
            {
                file.Close();
            }

            // The loaded language is applied at once rather than waiting for the next state
            // change.
            SmartLocalization.LanguageManager.Instance.ChangeLanguage(this.saveData.language);
			if (Debug.isDebugBuild)
			{
				Debug.Log ("saveData.language " + this.saveData.language);
				Debug.Log ("saveData.lastPlayedLevelUid " + this.saveData.lastPlayedLevelUid);
				Debug.Log ("saveData.soundBGM " + this.saveData.settings.soundBGM);
				Debug.Log ("saveData.cameraView " + this.saveData.settings.cameraView);
			}
            return true;
        }
        else
        {
            return false;
        }
    }
    public void LoadScene(string stageName)
    {
        Application.LoadLevel(stageName);
    }

	/// <summary>
	/// Either 1 or 2; picks which of the two alternating level-clear clips plays next.
	/// </summary>
	int endingSound = 1;

    /// <summary>
    /// Resets the level managers, shows the introduction and loading screen, records the target as
    /// the last-played level and saves, then starts the asynchronous scene load. The level's
    /// Difficulty string must parse as an int, or int.Parse throws before anything is saved.
    /// </summary>
    public void LoadLevel(string Uid)
    {

        ApplicationGUI.Instance.HideMinimizeButton();

        LevelManager.instance.ResetAllManagers();

        LevelInfoXD levelInfoXD = LevelData.LevelInfo(Uid, string.Empty);
        levelIntroduction.Show(levelInfoXD.stageXD.Name, levelInfoXD.levelXD.Name, levelInfoXD.levelNumber,
        levelInfoXD.totalLevelsInStage,int.Parse(levelInfoXD.levelXD.Difficulty));

        this.loadingScreen.Show();

        saveData.lastPlayedStageUid = levelInfoXD.stageXD.Uid.ToString();
        saveData.lastPlayedLevelUid = levelInfoXD.levelXD.Uid.ToString();

		if (Debug.isDebugBuild)
			Debug.Log ("load levelnumber " + levelInfoXD.levelNumber + " sceneName " + saveData.lastPlayedLevelUid);

        // Saving before the load keeps the last-played uids on disk even if the session ends
        // during loading.
        this.Save();

        Application.LoadLevelAsync(levelInfoXD.levelXD.SceneName);

        _anyLevelLoaded = true;
    }

    /// <summary>
    /// Advances from the level just cleared: a level that is not its stage's last loads its
    /// successor, and the last one records the stage as completed once, saves and returns to the
    /// main menu. Example: index 3 of 5 loads index 4; index 4 of 5 exits. Finishing stage RIGST
    /// for the first time also sets the main menu's endCredits flag.
    /// </summary>
    public void LevelClearedContinue()
    {
        ObjectPool.RecycleAll();

        LevelInfoXD levelInfoXD = LevelData.LevelInfo(saveData.lastPlayedLevelUid, string.Empty);

        if (levelInfoXD.levelNumber < levelInfoXD.totalLevelsInStage - 1)
        {
            LoadLevel(levelInfoXD.stageXD.LevelXD[levelInfoXD.levelNumber + 1].Uid);
        }
        else if (levelInfoXD.levelNumber == levelInfoXD.totalLevelsInStage - 1)
        {
            if (!SaveData.completedStages.Contains(levelInfoXD.stageXD.Uid))
            {
                saveData.completedStages.Add(levelInfoXD.stageXD.Uid);
                Save();
				if (levelInfoXD.stageXD.Uid == "RIGST")
				{
					MainMenuEntryState.endCredits = true;

				}

            }    
            ExitLevel();
        }

    }

    public void ExitLevel()
    {
        ObjectPool.RecycleAll();
        this.loadingScreen.Show();
        Application.LoadLevelAsync("MainMenu");
    }

    /// <summary>
    /// Maps the graphics tier to quality level 0, 1 or 2 and a full-screen resolution of half,
    /// three quarters or all of the native size; a 1920x1080 native screen gives 960x540 for LOW
    /// and 1440x810 for NORMAL. NullState changes neither.
    /// </summary>
    public void ApplySettings()
    {
        switch (this.saveData.settings.graphicsQuality)
        {
            case GraphicsQuality.LOW:
                {
                    QualitySettings.SetQualityLevel(0, false);
                    Screen.SetResolution(Mathf.RoundToInt(this.nativeScreenResolution.width*0.5f), 
                   Mathf.RoundToInt(this.nativeScreenResolution.height * 0.5f), true);
                }
                break;

            case GraphicsQuality.NORMAL:
                {
                    QualitySettings.SetQualityLevel(1, false);
                    Screen.SetResolution(Mathf.RoundToInt(this.nativeScreenResolution.width * 0.75f),
                   Mathf.RoundToInt(this.nativeScreenResolution.height * 0.75f), true);
                }
                break;
               
            case GraphicsQuality.HIGH:
                {
                    QualitySettings.SetQualityLevel(2, false);
					Screen.SetResolution(Mathf.RoundToInt(this.nativeScreenResolution.width),
					Mathf.RoundToInt(this.nativeScreenResolution.height), true);
                }
                break;
        }

		if (Debug.isDebugBuild)
		{
			Debug.Log ("sfx " + this.saveData.settings.soundFX);
			Debug.Log ("bgm " + this.saveData.settings.soundBGM);
		}
        // Each sound toggle sets the exposed mixer volume to 0 dB when on and -80 dB when off; the
        // music toggle also drives the ambience volume.
        if (this.saveData.settings.soundFX == GameController.SoundFX.ON)
        {

            audioMixerSFX.audioMixer.SetFloat("VolumeSFX", 0);

        }
        else
        {
             audioMixerSFX.audioMixer.SetFloat("VolumeSFX", -80);

        }

        if (this.saveData.settings.soundBGM == GameController.SoundBGM.ON) {

            audioMixerBGM.audioMixer.SetFloat("VolumeBGM", 0);
            audioMixerBGM.audioMixer.SetFloat("VolumeAmbience", 0);
        }
        else
        {
            audioMixerBGM.audioMixer.SetFloat("VolumeBGM", -80);
            audioMixerBGM.audioMixer.SetFloat("VolumeAmbience", -80);
        }

        if (this.saveData.settings.soundVibration == GameController.SoundVibration.ON) { Vibration.enabled = true; }
        else { Vibration.enabled = false; }

    }

    /// <summary>
    /// Maps the system language to a localization code; any language not listed falls back to en.
    /// </summary>
    public string SystemLanguageToSmartLocalizationString()
    {
        string language = "en";

		switch(Application.systemLanguage.ToString())
        {
            case "English": { language = "en"; } break;
            case "Japanese": { language = "ja"; } break;
            case "French": { language = "fr-FR"; } break;
            case "Spanish": { language = "es-ES" ; } break;
            case "German": { language = "de"; } break;
            case "Italian": { language = "it"; } break;
            case "Korean": { language = "ko"; } break;
            case "Portuguese": { language = "pt-BR"; } break;
            case "Russian": { language = "ru"; } break;
            default: break;
        }

        return language;
    }
}
