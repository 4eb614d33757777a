/*
 * Per-level scene setup. When a scene found in the level data is opened before any level was
 * loaded, Start stores its uid for hot-loading and switches to MainMenu. Otherwise it sets the
 * game state, tints the shared base material, picks ambience and music by stage uid, then plays
 * the scene's own clips. OnLevelLoaded applies the scene's camera zoom.
 */
using UnityEngine;

public class Scene : BaseClass {

    [SerializeField]
    public GameState gamestate;

    [SerializeField]
    public AudioClip music;
    [SerializeField]
    public AudioClip ambience;

    public float introCameraTransitionDelay;
    public float introSpawnDelay;

    GameManager GM;

    bool _levelClearedSound = true;
    public bool levelClearedSound{ get { return _levelClearedSound; } }

    public float cameraZoom = 1.0f;
    public float introCameraTime = 2.5f;

    void Start()
    {
		// Looks the level up by the scene's name; a null result means the scene is not a listed
		// level, and the stage setup is skipped.
		LevelInfoXD levelInfo = LevelData.LevelInfo (null, Application.loadedLevelName);
		if(levelInfo != null && GameController.Instance.anyLevelLoaded == false)
		{
			GameController.Instance.hotloadLevelUid = levelInfo.levelXD.Uid;
			GameController.Instance.LoadScene("MainMenu");
			return;
		}
        GM = GameManager.Instance;
        GM.GameState = gamestate;


		if(levelInfo != null)
		{
            // Resources.Load returns the shared asset, so the tint reaches every object using this
            // material.
            Material material = (Material)Resources.Load("Material/Base", typeof(Material));
            material.color =  new Color32(238, 222, 163, 255);
            // These are separate checks on the stage uid, and each matching block fades one mixer
            // to -80 and chooses ambience or music.
            if (levelInfo.stageXD.Uid == "VYDJT")
			{
				
				Sounds.Instance.PlayAmbience(Sounds.Instance.AMBWaves);
				Sounds.Instance.FadeMixer(Sounds.Instance.BGMAudioMixer, -80.0f, 5.0f, 0);
				Sounds.Instance.FadeMixer(Sounds.Instance.AmbienceAudioMixer, 0.0f, 5.0f, 0);
				
			}
			if(levelInfo.stageXD.Uid == "ZLRQM")
			{
				Sounds.Instance.PlayAmbience(Sounds.Instance.AMBWaves);
				Sounds.Instance.FadeMixer(Sounds.Instance.BGMAudioMixer, -80.0f, 5.0f, 0);
				
			}
			if(levelInfo.stageXD.Uid == "ARBLP")
			{
				
				Sounds.Instance.PlayAmbience(Sounds.Instance.AMBWaves);
				Sounds.Instance.FadeMixer(Sounds.Instance.BGMAudioMixer, -80.0f, 5.0f, 0);
				
			}
			if(levelInfo.stageXD.Uid == "CPMUM")
			{
				
				Sounds.Instance.PlayAmbience(Sounds.Instance.AMBOceanNightClear);
				Sounds.Instance.FadeMixer(Sounds.Instance.BGMAudioMixer, -80.0f, 5.0f, 0);
				
			}
			if(levelInfo.stageXD.Uid == "RIGST")
			{
				
				Sounds.Instance.FadeMixer(Sounds.Instance.AmbienceAudioMixer, -80.0f, 5.0f, 0);
				Sounds.Instance.PlayBGM(Sounds.Instance.BGMCaves);
				
			}
            if (levelInfo.stageXD.Uid == "PPTHW")
            {

                Sounds.Instance.FadeMixer(Sounds.Instance.AmbienceAudioMixer, -80.0f, 5.0f, 0);
                Sounds.Instance.PlayBGM(Sounds.Instance.BGMBonusNeon);
                _levelClearedSound = false;

            }

			
			
		}
        // Runs after the stage blocks, so a scene clip's fade to 0 follows any -80 fade set above.
        if (music)
        {
            Sounds.Instance.PlayBGM(music);
            Sounds.Instance.FadeMixer(Sounds.Instance.BGMAudioMixer, 0, 0.01f, 0.0f);
            
        }
        
        if (ambience)
        {
            Sounds.Instance.PlayAmbience(ambience);
            Sounds.Instance.FadeMixer(Sounds.Instance.AmbienceAudioMixer, 0, 0.01f, 0.0f);
        }

    }

    public override void OnLevelLoaded()
    {
        Camera.main.GetComponent<MainCameraView>().zoom = cameraZoom;
    }
}
