// The start's scenes: a builder for each scene the game loads by name, standing in for the
// engine's scene files. Level scenes are engine assets, so every level gets one plain layout.
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static SceneKit;

public static class Scenes
{
    static Material tileMaterial, tileHighlightMaterial;

    public static void Register()
    {
        Engine.RegisterScene("MainAssets", BuildMainAssets);
        Engine.RegisterScene("MainMenu", BuildMainMenu);
        Engine.RegisterScene("PauseMenu", BuildPauseMenu);
        TextAsset catalogue = Resources.Load<TextAsset>("LevelData");
        LevelsXD levels = (LevelsXD)new XmlSerializer(typeof(LevelsXD)).Deserialize(new StringReader(catalogue.text));
        foreach (StageXD stage in levels.StageXD)
            foreach (LevelXD level in stage.LevelXD) Engine.RegisterScene(level.SceneName, BuildLevel);
    }

    // ---------------------------------------------------------------- MainAssets

    static AudioMixerGroup MixerGroup(string name, AudioMixer mixer = null)
    {
        return new AudioMixerGroup { name = name, audioMixer = mixer ?? new AudioMixer { name = name } };
    }

    static void BuildMainAssets()
    {
        Transform root = Obj("MainAssets").transform;
        Obj("Initialize", root).AddComponent<Initialize>();
        Obj("LevelManager", root).AddComponent<LevelManager>();
        Obj("EventSystem", root).AddComponent<EventSystem>();
        Obj("AndroidSettings", root).AddComponent<AndroidSettings>();
        tileMaterial = new Material((Shader)null) { name = "FloorTile" };
        tileHighlightMaterial = new Material((Shader)null) { name = "FloorTileHighlight" };

        // Sound: one master mixer with the settings' volumes, and a mixer a group for the fades.
        AudioMixer master = new AudioMixer { name = "Master" };
        Sounds sounds = Obj("Sounds", root).AddComponent<Sounds>();
        foreach (var field in typeof(Sounds).GetFields())
            if (field.FieldType == typeof(AudioClip)) field.SetValue(sounds, new AudioClip { name = field.Name });
        sounds.SFXAudioMixer = MixerGroup("SFX", master);
        sounds.BGMAudioMixer = MixerGroup("BGM");
        sounds.BGMAudioMixerChannel1 = MixerGroup("BGM1");
        sounds.BGMAudioMixerChannel2 = MixerGroup("BGM2");
        sounds.AmbienceAudioMixer = MixerGroup("Ambience");

        Obj("LevelData", root).AddComponent<LevelData>().xmlFile = Resources.Load<TextAsset>("LevelData");
        Obj("XMLServerData", root).AddComponent<XMLServerData>().xmlLocalTestFile = Resources.Load<TextAsset>("ServerData");

        // Main camera rig.
        GameObject rig = Obj("MainCameraRig", root);
        rig.AddComponent<MainCameraTransform>();
        GameObject target3D = Obj("Target3D", rig.transform, 0, 14, -12);
        target3D.transform.localEulerAngles = new Vector3(50, 0, 0);
        GameObject target2D = Obj("Target2D", rig.transform, 0, 22, 0);
        target2D.transform.localEulerAngles = new Vector3(90, 0, 0);
        GameObject cam = Obj("MainCamera", rig.transform, 0, 14, -12);
        cam.transform.localEulerAngles = new Vector3(50, 0, 0);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioListener>();
        cam.AddComponent<UnityStandardAssets.ImageEffects.BlurOptimized>();
        cam.AddComponent<GlitchEffect>();
        cam.AddComponent<CRT>();
        cam.AddComponent<MainCamera>().mainCameraRoot = rig;
        MainCameraView view = cam.AddComponent<MainCameraView>();
        view.target3D = target3D.transform;
        view.target2D = target2D.transform;
        cam.AddComponent<MainCameraPan>();
        cam.AddComponent<PinchZoom>();
        cam.AddComponent<ScreenshotCapture>();
        CameraStudio studio = Obj("CameraStudio", root).AddComponent<CameraStudio>();
        studio.cameras = new GameObject[2];

        // Game GUI.
        GameObject guiRoot = Obj("GameControlsGUI", root);
        GameControlsGUI gui = guiRoot.AddComponent<GameControlsGUI>();
        Events(guiRoot, gui.OnPointerDown, gui.OnPointerUp);
        GameObject canvas = Ui("GameGUICanvas", guiRoot.transform);
        gui.canvas = canvas.AddComponent<Canvas>();
        canvas.AddComponent<CanvasGroup>();
        GameObject basic = Ui("BasicControls", canvas.transform);
        gui.basicControls = basic;
        gui.ButtonRotateLeft = Btn("ButtonRotateLeft", basic.transform);
        gui.ButtonRotateRight = Btn("ButtonRotateRight", basic.transform);
        gui.ButtonFireA = Btn("ButtonFireA", basic.transform);
        gui.ButtonFireB = Btn("ButtonFireB", basic.transform);
        gui.ButtonFireB.gameObject.SetActive(false);
        gui.ButtonPause = Btn("ButtonPause", basic.transform);
        Btn("ButtonCameraView", basic.transform);
        Button pan = Btn("ButtonCameraPan", basic.transform);
        gui.buttonCameraPan = pan.gameObject.AddComponent<ButtonCameraPan>();
        Events(pan.gameObject, gui.buttonCameraPan.OnPointerDown, gui.buttonCameraPan.OnPointerUp);

        GameObject spawn = Ui("SpawnControls", canvas.transform);
        spawn.AddComponent<Image>();
        GUISpawnControls spawnControls = spawn.AddComponent<GUISpawnControls>();
        gui.guiSpawnControls = spawnControls;
        spawnControls.used = Ui("Used", spawn.transform);
        spawnControls.unused = Ui("Unused", spawn.transform);
        spawnControls.posReference = Ui("PosReference", canvas.transform);
        spawnControls.posReference.transform.localPosition = new Vector3(0, 80, 0);
        foreach (string name in new[] { "ButtonMirrorTypeA", "ButtonMirrorTypeB", "ButtonWarpInMovable", "ButtonWarpOutMovable" })
            spawnControls.menuItems.Add(Btn(name, spawnControls.used.transform).gameObject.AddComponent<GUISpawnControlsButton>());
        gui.ButtonMirrorTypeA = spawnControls.menuItems[0].GetComponent<Button>();
        gui.ButtonMirrorTypeB = spawnControls.menuItems[1].GetComponent<Button>();
        gui.ButtonHint = Btn("ButtonHint", spawnControls.used.transform);
        spawnControls.buttonHint = gui.ButtonHint;

        GameObject diamondsGui = Ui("Diamonds", canvas.transform);
        GUIDiamonds guiDiamonds = diamondsGui.AddComponent<GUIDiamonds>();
        guiDiamonds.diamondsTextfield = Label("DiamondsText", diamondsGui.transform);
        guiDiamonds.comboTextfield = Label("ComboText", diamondsGui.transform);

        // Managers.
        Obj("DiamondManager", root).AddComponent<DiamondManager>().guiDiamonds = guiDiamonds;
        Obj("InventoryManager", root).AddComponent<InventoryManager>().guiSpawnControls = spawnControls;
        Obj("HintManager", root).AddComponent<HintManager>().guiDiamonds = guiDiamonds;
        Obj("LaserCannonManager", root).AddComponent<LaserCannonManager>();
        Obj("LevelController", root).AddComponent<LevelController>();

        // Stage controllers, switched off outside a level.
        GameObject controllers = Obj("Controllers", root);
        StageController stage = Obj("StageController", controllers.transform).AddComponent<StageController>();
        gui.stageController = stage;
        stage.stageTouchController = Obj("StageTouchController", controllers.transform).AddComponent<StageTouchController>();
        stage.stageMouseController = Obj("StageMouseController", controllers.transform).AddComponent<StageMouseController>();
        stage.stageTouchController.stageController = stage;
        stage.stageMouseController.stageController = stage;
        stage.stageTouchController.layerMaskFloor = (1 << LayerFloor) | (1 << LayerEntity);
        stage.stageMouseController.layerMaskFloor = (1 << LayerFloor) | (1 << LayerEntity);
        stage.stageTouchController.layerMaskDistanceLine = 1 << LayerDistanceLine;
        stage.stageMouseController.layerMaskDistanceLine = 1 << LayerDistanceLine;
        stage.cameraController = Obj("CameraController", controllers.transform).AddComponent<CameraController>();
        FloorController floor = Obj("FloorController", controllers.transform).AddComponent<FloorController>();
        stage.floorController = floor;
        floor.floorTileMaterial = tileMaterial;
        floor.floorTileHighlightMaterial = tileHighlightMaterial;
        GameObject marker = Obj("EntitySpawnMarker", controllers.transform);
        floor.spawnMarker = marker.AddComponent<EntitySpawnMarker>();
        floor.spawnMarker.lineHorisontal = Obj("LineHorisontal", marker.transform);
        floor.spawnMarker.lineVertical = Obj("LineVertical", marker.transform);
        floor.spawnMarker.idle = Obj("Idle", marker.transform);
        floor.spawnMarker.idle.AddComponent<MeshRenderer>();
        GameObject spawner = new GameObject("EntitySpawnerInstant");
        floor.ES = spawner.AddComponent<EntitySpawnerInstant>();
        Engine.Prefab(spawner);

        // Loading screen, level introduction, level cleared, dialog, application GUI.
        GameObject loading = Obj("LoadingScreen", root);
        LoadingScreen loadingScreen = loading.AddComponent<LoadingScreen>();
        loadingScreen.panel = Ui("LoadingPanel", loading.transform);
        loadingScreen.panel.AddComponent<Image>().color = Color.black;

        GameObject intro = Obj("LevelIntroduction", root);
        LevelIntroduction levelIntroduction = intro.AddComponent<LevelIntroduction>();
        Events(intro, levelIntroduction.OnPointerDown, levelIntroduction.OnPointerUp);
        levelIntroduction.canvas = Ui("IntroductionCanvas", intro.transform);
        levelIntroduction.canvas.AddComponent<CanvasGroup>();
        Transform ic = levelIntroduction.canvas.transform;
        levelIntroduction.bg = Ui("IntroductionBG", ic);
        levelIntroduction.bg.AddComponent<Image>();
        levelIntroduction.stripe = Ui("Stripe", ic);
        levelIntroduction.stageTextfield = Label("StageText", ic);
        levelIntroduction.leveltextfield = Label("LevelText", ic);
        levelIntroduction.difficultyPanel = Difficulty(ic);
        levelIntroduction.continueButton = Btn("ContinueButton", ic);
        levelIntroduction.continueText = Label("ContinueText", ic).gameObject;

        GameObject cleared = Obj("LevelCleared", root);
        LevelCleared levelCleared = cleared.AddComponent<LevelCleared>();
        Events(cleared, levelCleared.OnPointerDown, levelCleared.OnPointerUp);
        levelCleared.levelClearedTextfield = Label("LevelClearedText", cleared.transform);
        levelCleared.levelClearedTextfield.gameObject.AddComponent<CanvasGroup>();
        levelCleared.resultTextField = Label("ResultText", cleared.transform);
        levelCleared.resultTextField.gameObject.AddComponent<CanvasGroup>();
        levelCleared.textBG = Ui("TextBG", cleared.transform);
        levelCleared.barUp1 = Ui("BarUp1", cleared.transform);
        levelCleared.barUp2 = Ui("BarUp2", cleared.transform);
        levelCleared.barDown1 = Ui("BarDown1", cleared.transform);
        levelCleared.barDown2 = Ui("BarDown2", cleared.transform);
        levelCleared.continueText = Ui("LevelClearedContinueText", cleared.transform).AddComponent<LevelClearedContinueText>();
        Btn("ContinueButton", levelCleared.continueText.transform);

        GameObject dialog = Obj("ConfirmDialog", root);
        ConfirmDialog confirm = dialog.AddComponent<ConfirmDialog>();
        Events(dialog, confirm.OnPointerDown, confirm.OnPointerUp);
        confirm.canvas = Ui("DialogCanvas", dialog.transform);
        confirm.TitleTextfield = Label("DialogTitle", confirm.canvas.transform);
        confirm.blackbar1 = Ui("BlackBar1", confirm.canvas.transform);
        confirm.blackbar2 = Ui("BlackBar2", confirm.canvas.transform);
        confirm.yesButton = Btn("YesButton", confirm.canvas.transform).gameObject;
        confirm.noButton = Btn("NoButton", confirm.canvas.transform).gameObject;
        confirm.okButton = Btn("OkButton", confirm.canvas.transform).gameObject;

        GameObject app = Obj("ApplicationGUI", root);
        ApplicationGUI applicationGUI = app.AddComponent<ApplicationGUI>();
        Events(app, applicationGUI.OnPointerDown, applicationGUI.OnPointerUp);
        applicationGUI.buttonMinimize = Btn("ButtonMinimize", app.transform);

        // The drag line.
        GameObject line = Obj("DistanceLine", root);
        line.AddComponent<DistanceLine>().line = Obj("Line", line.transform);

        GameController game = Obj("GameController", root).AddComponent<GameController>();
        game.controllers = controllers;
        game.stageController = stage;
        game.loadingScreen = loadingScreen;
        game.levelIntroduction = levelIntroduction;
        game.audioMixerSFX = sounds.SFXAudioMixer;
        game.audioMixerBGM = MixerGroup("BGMMaster", master);
    }

    // ---------------------------------------------------------------- MainMenu

    static void BuildMainMenu()
    {
        GameObject scene = Obj("MainMenu");
        Scene menuScene = scene.AddComponent<Scene>();
        menuScene.gamestate = GameState.MAIN_MENU;
        menuScene.music = new AudioClip { name = "BGMMainMenu" };
        scene.AddComponent<MainMenu>();

        GameObject menuCanvas = Ui("MenuCanvas", null);
        menuCanvas.AddComponent<Canvas>();
        MenuController menu = null;

        GameObject mainPanel = Ui("MainMenuPanel", menuCanvas.transform);
        MainMenuPanel main = mainPanel.AddComponent<MainMenuPanel>();
        Events(mainPanel, d => { menu.OnPointerDown(d); main.OnPointerDown(d); }, d => { menu.OnPointerUp(d); main.OnPointerUp(d); });
        main.newButton = Btn("NewButton", mainPanel.transform).gameObject;
        main.continueButton = Btn("ContinueButton", mainPanel.transform).gameObject;
        foreach (string name in new[] { "StageSelectButton", "OptionsButton", "CreditsButton", "ExitButton" }) Btn(name, mainPanel.transform);
        Ui("Logo", mainPanel.transform).AddComponent<Logo>();
        main.confirmDialog = Object.FindObjectOfType<ConfirmDialog>();

        GameObject levelPanel = Ui("LevelSelectPanel", menuCanvas.transform);
        LevelSelectPanel levels = levelPanel.AddComponent<LevelSelectPanel>();
        Events(levelPanel, d => { menu.OnPointerDown(d); levels.OnPointerDown(d); }, levels.OnPointerUp);
        levels.scrollableList = Scroll(levelPanel.transform, "LevelList", out levels.grid);
        levels.title = Label("Title", levelPanel.transform);
        Btn("LevelSelectBackButton", levelPanel.transform);
        levels.levelPackPurchaseButton = Ui("LevelPackPurchaseButton", levelPanel.transform).AddComponent<LevelPackPurchaseButton>();
        levels.levelPackPurchaseButton.priceAndCurrency = Label("PriceAndCurrency", levels.levelPackPurchaseButton.transform);
        levels.levelSelectItemPrefab = LevelSelectItemPrefab();

        GameObject stagePanel = Ui("StageSelectPanel", menuCanvas.transform);
        StageSelectPanel stages = stagePanel.AddComponent<StageSelectPanel>();
        Events(stagePanel, d => { menu.OnPointerDown(d); stages.OnPointerDown(d); }, d => { stages.OnPointerUp(d); menu.OnPointerUp(d); });
        stages.scrollableList = Scroll(stagePanel.transform, "StageList", out stages.grid);
        Btn("StageSelectBackButton", stagePanel.transform);
        stages.levelSelectPanel = levels;
        stages.stageSelectItemPrefab = StageSelectItemPrefab();

        OptionsPanel options = BuildOptions(menuCanvas.transform, d => menu.OnPointerDown(d));

        GameObject creditsPanel = Ui("CreditsPanel", menuCanvas.transform);
        CreditsPanel credits = creditsPanel.AddComponent<CreditsPanel>();
        Events(creditsPanel, d => menu.OnPointerDown(d), d => menu.OnPointerUp(d));
        credits.slide = Ui("CreditsSlide", creditsPanel.transform);
        credits.slide.transform.localPosition = new Vector3(0, -900, 0);
        credits.backbutton = Btn("CreditsBackButton", creditsPanel.transform);

        GameObject init = Ui("CanvasInit", null);
        CanvasInit canvasInit = init.AddComponent<CanvasInit>();
        canvasInit.bg = Ui("CanvasInitBG", init.transform);
        canvasInit.bg.AddComponent<Image>().color = Color.black;

        GameObject camera = Obj("MainMenuCamera", null, 0, 5, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<GlitchEffect>();
        camera.AddComponent<Animator>().behaviours.Add(new MainMenuEntryState());
        MainMenuCamera menuCamera = camera.AddComponent<MainMenuCamera>();

        menu = menuCanvas.AddComponent<MenuController>();
        menu.cam = menuCamera;
        menu.mainMenuPanel = main;
        menu.stageSelectPanel = stages;
        menu.levelSelectPanel = levels;
        menu.optionsPanel = options;
        menu.creditsPanel = credits;
        menu.canvasInit = canvasInit;
    }

    static ScrollableList Scroll(Transform parent, string listName, out GridLayoutGroup grid)
    {
        GameObject scroll = Ui("Scroll", parent);
        ScrollRect rect = scroll.AddComponent<ScrollRect>();
        GameObject content = Ui(listName, scroll.transform);
        rect.content = (RectTransform)content.transform;
        grid = content.AddComponent<GridLayoutGroup>();
        grid.cellSize = new Vector2(400, 300);
        grid.spacing = new Vector2(20, 20);
        return content.AddComponent<ScrollableList>();
    }

    static StageSelectItem StageSelectItemPrefab()
    {
        GameObject go = Ui("StageSelectItem", null);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        StageSelectItem item = go.AddComponent<StageSelectItem>();
        item.stageNameTextfield = Label("StageName", go.transform);
        item.panelCompleted = Ui("PanelCompleted", go.transform);
        GameObject panelNew = Ui("PanelNew", go.transform);
        panelNew.AddComponent<Image>();
        item.panelNew = panelNew.AddComponent<StageSelectItemPanelNew>();
        item.panelLocked = Ui("PanelLocked", go.transform);
        item.thumbnail = Ui("Thumbnail", go.transform);
        item.thumbnail.AddComponent<Image>();
        Engine.Prefab(go);
        return item;
    }

    static LevelSelectItem LevelSelectItemPrefab()
    {
        GameObject go = Ui("LevelSelectItem", null);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        LevelSelectItem item = go.AddComponent<LevelSelectItem>();
        item.levelNameTextfield = Label("LevelName", go.transform);
        item.levelNumberTextfield = Label("LevelNumber", go.transform);
        item.panelLocked = Ui("PanelLocked", go.transform);
        item.panelNew = Ui("PanelNew", go.transform);
        item.panelNew.AddComponent<Image>();
        item.panelNew.AddComponent<LevelSelectItemPanelNew>();
        item.panelCompleted = Ui("PanelCompleted", go.transform);
        item.panelCompleted.AddComponent<LevelSelectItemPanelCompleted>();
        item.difficultyPanel = Difficulty(go.transform);
        item.thumbnail = Ui("Thumbnail", go.transform);
        Engine.Prefab(go);
        return item;
    }

    /// <summary>The options panel, in the main menu and in the pause menu alike.</summary>
    static OptionsPanel BuildOptions(Transform parent, System.Action<PointerEventData> ownerDown)
    {
        GameObject go = Ui("OptionsPanel", parent);
        OptionsPanel options = go.AddComponent<OptionsPanel>();
        Events(go, d => { ownerDown(d); options.OnPointerDown(d); }, options.OnPointerUp);
        options.optionTitleTextfield = Label("OptionsTitle", go.transform);
        options.BG = Ui("OptionsBG", go.transform);
        ToggleGroup tabs = Group("Tabs", go.transform);
        options.soundButton = ToggleBtn("SoundButton", tabs.transform, tabs);
        options.graphicsButton = ToggleBtn("GraphicsButton", tabs.transform, tabs);
        options.languageButton = ToggleBtn("LanguageButton", tabs.transform, tabs);
        options.advancedButton = ToggleBtn("AdvancedButton", tabs.transform, tabs);
        Btn("OptionsBackButton", go.transform);

        GameObject language = Ui("LanguagePanel", go.transform);
        LanguagePanel lp = options.languagePanel = language.AddComponent<LanguagePanel>();
        Events(language, lp.OnPointerDown, lp.OnPointerUp);
        lp.englishButton = ToggleBtn("EnglishButton", language.transform);
        lp.japaneseButton = ToggleBtn("JapaneseButton", language.transform);
        lp.germanButton = ToggleBtn("GermanButton", language.transform);
        lp.italianButton = ToggleBtn("ItalianButton", language.transform);
        lp.koreanButton = ToggleBtn("KoreanButton", language.transform);
        lp.chineseButton = ToggleBtn("ChineseButton", language.transform);
        lp.spanishButton = ToggleBtn("SpanishButton", language.transform);
        lp.russianButton = ToggleBtn("RussianButton", language.transform);
        lp.frenchButton = ToggleBtn("FrenchButton", language.transform);
        lp.portugueseButton = ToggleBtn("PortugueseButton", language.transform);

        GameObject graphics = Ui("GraphicsPanel", go.transform);
        GraphicsPanel gp = options.graphicsPanel = graphics.AddComponent<GraphicsPanel>();
        Events(graphics, gp.OnPointerDown, gp.OnPointerUp);
        ToggleGroup quality = Group("Quality", graphics.transform), resolution = Group("Resolution", graphics.transform), bloom = Group("Bloom", graphics.transform);
        gp.GraphicLowButton = ToggleBtn("GraphicsLowButton", quality.transform, quality);
        gp.GraphicNormalButton = ToggleBtn("GraphicsNormalButton", quality.transform, quality);
        gp.GraphicHighButton = ToggleBtn("GraphicsHighButton", quality.transform, quality);
        gp.GraphicResolution1Button = ToggleBtn("GraphicsResolution1Button", resolution.transform, resolution);
        gp.GraphicResolution2Button = ToggleBtn("GraphicsResolution2Button", resolution.transform, resolution);
        gp.GraphicResolution3Button = ToggleBtn("GraphicsResolution3Button", resolution.transform, resolution);
        gp.GraphicBloom1Button = ToggleBtn("GraphicsBloom1Button", bloom.transform, bloom);
        gp.GraphicBloom2Button = ToggleBtn("GraphicsBloom2Button", bloom.transform, bloom);
        gp.GraphicBloom3Button = ToggleBtn("GraphicsBloom3Button", bloom.transform, bloom);

        GameObject sound = Ui("SoundPanel", go.transform);
        SoundPanel sp = options.soundPanel = sound.AddComponent<SoundPanel>();
        Events(sound, sp.OnPointerDown, sp.OnPointerUp);
        ToggleGroup effects = Group("Effects", sound.transform), music = Group("Music", sound.transform), vibration = Group("Vibration", sound.transform);
        sp.SoundEffectsONButton = ToggleBtn("SoundEffectsONButton", effects.transform, effects);
        sp.SoundEffectsOFFButton = ToggleBtn("SoundEffectsOFFButton", effects.transform, effects);
        sp.SoundMusicONButton = ToggleBtn("SoundMusicONButton", music.transform, music);
        sp.SoundMusicOFFButton = ToggleBtn("SoundMusicOFFButton", music.transform, music);
        sp.SoundVibrationONButton = ToggleBtn("SoundVibrationONButton", vibration.transform, vibration);
        sp.SoundVibrationOFFButton = ToggleBtn("SoundVibrationOFFButton", vibration.transform, vibration);
        sp.soundVibrationTitle = Label("VibrationTitle", sound.transform).gameObject;

        GameObject advanced = Ui("AdvancedPanel", go.transform);
        AdvancedPanel ap = options.advancedPanel = advanced.AddComponent<AdvancedPanel>();
        Events(advanced, null, ap.OnPointerUp);
        ap.restorePurchasesButton = Btn("RestorePurchasesButton", advanced.transform);

        GameObject debug = Ui("DebugPanel", go.transform);
        DebugPanel dp = debug.AddComponent<DebugPanel>();
        Events(debug, dp.OnPointerDown, dp.OnPointerUp);
        dp.unlockAllLevelsButton = Btn("UnlockAllLevelsButton", debug.transform);
        dp.lockAllLevelsButton = Btn("LockAllLevelsButton", debug.transform);
        return options;
    }

    // ---------------------------------------------------------------- PauseMenu

    static void BuildPauseMenu()
    {
        GameObject go = Obj("PauseMenu");
        PauseMenu pause = go.AddComponent<PauseMenu>();
        Events(go, pause.OnPointerDown, pause.OnPointerUp);
        pause.pausePanel = Ui("PausePanel", go.transform);
        pause.stageName = Label("StageName", pause.pausePanel.transform);
        pause.levelName = Label("LevelName", pause.pausePanel.transform);
        foreach (string name in new[] { "ResumeButton", "OptionsButton", "QuitButton", "ExitButton" }) Btn(name, pause.pausePanel.transform);
        pause.optionsPanel = BuildOptions(go.transform, pause.OnPointerDown).gameObject;
        pause.confirmDialog = Object.FindObjectOfType<ConfirmDialog>();
        AudioMixer master = Sounds.Instance.SFXAudioMixer.audioMixer;
        pause.paused = new AudioMixerSnapshot { name = "Paused", audioMixer = master };
        pause.unpaused = new AudioMixerSnapshot { name = "Unpaused", audioMixer = master };
    }

    // ---------------------------------------------------------------- levels

    /// <summary>
    /// The plain layout every level gets: a 5 by 5 floor, a cannon on the west edge firing east,
    /// a gem north of the centre, and a MirrorA and a MirrorB handed to the inventory. The MirrorA
    /// turned to 135 or 315 degrees on the centre tile sends the beam to the gem.
    /// </summary>
    public static void BuildLevel()
    {
        GameObject level = Obj("Level");
        Scene scene = level.AddComponent<Scene>();
        scene.gamestate = GameState.LEVEL;
        scene.introSpawnDelay = 1f;
        Floor floor = BuildFloor(level.transform, 2);
        BuildCannon(level.transform, new Vector3(-4, 0, 0), 90);
        BuildGem(level.transform, new Vector3(0, 1, 4));
        BuildInventoryMirror<MirrorA>(level.transform, floor, new Vector3(0, 0, 0), true);
        BuildInventoryMirror<MirrorB>(level.transform, floor, new Vector3(2, 0, -2), false);

        // Tutorial pointers, a part of each level.
        GameObject pointers = Obj("TutorialPointers");
        TutorialPointers tutorialPointers = pointers.AddComponent<TutorialPointers>();
        tutorialPointers.canvas = Ui("TutorialCanvas", pointers.transform).AddComponent<Canvas>();
        GameObject tap = Ui("PointerRightSingleTap", tutorialPointers.canvas.transform);
        TutorialPointer singleTap = tap.AddComponent<TutorialPointer>();
        singleTap.pointer = Ui("Pointer", tap.transform);
        singleTap.ring = Ui("Ring", tap.transform);
        singleTap.ring.AddComponent<Image>();
        tutorialPointers.pointerRightSingleTap = singleTap;
        GameObject move = Ui("PointerRightMoveLeft", tutorialPointers.canvas.transform);
        TutorialPointerMove moveLeft = move.AddComponent<TutorialPointerMove>();
        moveLeft.pointer = Ui("Pointer", move.transform);
        moveLeft.target = Obj("Target", move.transform);
        tutorialPointers.pointerRightMoveLeft = moveLeft;

        // Scenery around the floor.
        GameObject scenery = Obj("Scenery", level.transform);
        Obj("Skyline", scenery.transform).AddComponent<Skyline>();
        GameObject grass = Obj("Grass", scenery.transform, -7, 0, 3);
        grass.tag = "Foliage";
        grass.AddComponent<Grass>().mesh = Obj("GrassMesh", grass.transform);
        Obj("Firefly", scenery.transform, 7, 1, 5).AddComponent<Firefly>();
        GameObject rock = GameObject.CreatePrimitive(PrimitiveType.Cube);
        rock.name = "Rock";
        rock.transform.SetParent(scenery.transform, false);
        rock.transform.localPosition = new Vector3(9, 0.5f, 9);
        rock.GetComponent<Renderer>().sharedMaterial = new Material((Shader)null) { mainTexture = new Texture2D(1, 1) };
        rock.AddComponent<ReCalcCubeTexture>();
    }

    /// <summary>A square floor of tiles 2 units apart, radius tiles from the centre each way.</summary>
    public static Floor BuildFloor(Transform parent, int radius)
    {
        GameObject go = Obj("Floor", parent);
        Floor floor = go.AddComponent<Floor>();
        for (int x = -radius; x <= radius; x++)
            for (int z = -radius; z <= radius; z++)
            {
                GameObject tile = Obj("FloorTile " + x * 2 + " " + z * 2, go.transform, x * 2, 0, z * 2);
                tile.tag = "FloorTile";
                Box(tile, new Vector3(0, -0.1f, 0), new Vector3(2, 0.2f, 2), LayerFloor);
                tile.AddComponent<MeshRenderer>().sharedMaterial = tileMaterial;
                tile.AddComponent<FloorTile>();
            }
        GameObject plane = Obj("DistanceLinePlane", parent);
        plane.AddComponent<DistanceLinePlane>();
        Box(plane, new Vector3(0, -0.1f, 0), new Vector3(200, 0.01f, 200), LayerDistanceLine);
        return floor;
    }

    public static LaserCannon BuildCannon(Transform parent, Vector3 position, float yaw)
    {
        GameObject launcherPrefab = new GameObject("ArcReactorLauncher");
        ArcReactor_Launcher launcher = launcherPrefab.AddComponent<ArcReactor_Launcher>();
        launcher.layers = (1 << LayerMirror) | (1 << LayerBlock) | (1 << LayerWarp);
        launcher.reflectionLayers = 1 << LayerMirror;
        launcher.touchLayers = 1 << LayerGem;
        Engine.Prefab(launcherPrefab);
        GameObject beamPrefab = new GameObject("LaserBeamSpawn");
        beamPrefab.AddComponent<LaserBeamSpawn>().laserLauncherPrefab = launcher;
        Engine.Prefab(beamPrefab);
        GameObject basePrefab = new GameObject("LaserCannonBase");
        basePrefab.AddComponent<LaserCannonBase>();
        Engine.Prefab(basePrefab);

        GameObject go = Obj("LaserCannon", parent, position.x, position.y, position.z);
        go.transform.localEulerAngles = new Vector3(0, yaw, 0);
        Box(go, new Vector3(0, 1, 0), new Vector3(1.8f, 2, 1.8f), LayerBlock);
        go.AddComponent<AudioSource>();
        LaserCannon cannon = go.AddComponent<LaserCannon>();
        cannon.head = Obj("Head", go.transform);
        cannon.emitter = Obj("Emitter", cannon.head.transform, 0, 1, 0.5f);
        cannon.pointLight = Obj("PointLight", go.transform).AddComponent<Light>();
        cannon.usePointLight = true;
        cannon.laserBeamSpawn = beamPrefab.GetComponent<LaserBeamSpawn>();
        cannon.basePrefab = basePrefab;
        cannon.SFXLaserStart = new AudioClip { name = "LaserStart" };
        cannon.SFXLaserStop = new AudioClip { name = "LaserStop" };
        return cannon;
    }

    public static Diamond BuildGem(Transform parent, Vector3 position)
    {
        GameObject go = Obj("Diamond", parent, position.x, position.y, position.z);
        Box(go, Vector3.zero, Vector3.one, LayerGem);
        Diamond gem = go.AddComponent<Diamond>();
        gem.mesh = Obj("Mesh", go.transform);
        gem.meshGlow = Obj("MeshGlow", go.transform);
        gem.meshGlow.SetActive(false);
        gem.volumeLight = Obj("VolumeLight", go.transform);
        gem.RayFXFirstHit = Particles("RayFXFirstHit", go.transform);
        gem.RayFXIdle = Particles("RayFXIdle", go.transform);
        gem.fxLaserHitPrefab = EffectPrefab("FXLaserHit");
        return gem;
    }

    /// <summary>A mirror with its markers and turning reflector, on a tile of the given floor.</summary>
    public static T BuildMirror<T>(Transform parent, Floor floor, Vector3 position, bool withHint) where T : Mirror
    {
        GameObject go = Obj(typeof(T).Name, parent, position.x, position.y, position.z);
        Box(go, new Vector3(0, 0.25f, 0), new Vector3(1.6f, 0.5f, 1.6f), LayerEntity);
        GameObject selected = Obj("MarkerUserSelected", go.transform);
        selected.AddComponent<MeshRenderer>();
        selected.AddComponent<MarkerUserSelected>();
        GameObject positionMarker = Obj("PositionMarker", go.transform);
        PositionMarker marker = positionMarker.AddComponent<PositionMarker>();
        marker.lineHorisontal = Obj("LineHorisontal", positionMarker.transform);
        marker.lineVertical = Obj("LineVertical", positionMarker.transform);
        GameObject reflector = Obj("Reflector", go.transform);
        reflector.transform.localEulerAngles = new Vector3(0, 45, 0);
        reflector.AddComponent<MirrorReflector>();
        GameObject reflectorCollider = Obj("ReflectorCollider", reflector.transform);
        Box(reflectorCollider, new Vector3(0, 1, 0), new Vector3(2, 2, 0.1f), LayerMirror);
        reflectorCollider.AddComponent<MirrorReflectorCollider>();

        go.AddComponent<EntityInteractive>();
        go.AddComponent<EntityInteractiveMovable>().floor = floor;
        EntityInteractiveRotatable rotatable = go.AddComponent<EntityInteractiveRotatable>();
        rotatable.angles = new float[] { 45, 135, 225, 315 };
        rotatable.targetToRotate = reflector;
        T mirror = go.AddComponent<T>();
        mirror.hintIndex = withHint ? 0 : -1;
        if (withHint)
        {
            GameObject hint = new GameObject("Hint");
            hint.AddComponent<Hint>().hintFX = Obj("HintFX", hint.transform);
            mirror.hintPrefab = hint.GetComponent<Hint>();
            Engine.Prefab(hint);
        }
        mirror.FXSparksMirrorHitPrefab = EffectPrefab("FXSparksMirrorHit");
        return mirror;
    }

    /// <summary>
    /// A mirror standing where the level design put it (its hint goes there), handed to the
    /// inventory by an EntitySpawn when the level starts.
    /// </summary>
    public static T BuildInventoryMirror<T>(Transform parent, Floor floor, Vector3 position, bool withHint) where T : Mirror
    {
        GameObject go = Obj("EntitySpawn", parent, position.x, position.y, position.z);
        T mirror = BuildMirror<T>(go.transform, floor, Vector3.zero, withHint);
        EntitySpawn spawn = go.AddComponent<EntitySpawn>();
        Set(spawn, "createdPrefab", mirror.gameObject);
        return mirror;
    }
}
