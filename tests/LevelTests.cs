/*
 * Drives levels end to end through the shared base class. Each test boots to the menu or goes
 * straight into the first level, optionally swapping in an extended layout with Layouts.Use first.
 * It then presses buttons, taps grid tiles and advances engine time with Wait, asserting on scene
 * objects, HUD text, sounds, time scale and the save. The Wait lengths are chosen to land inside
 * or after the introduction, the slow motion or a beam's lifetime, so changing a game duration
 * shifts which phase a check observes. Layouts.Use re-registers the level scene's builder, so it
 * has to run before the level is loaded.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Looked up by name on every access, so it yields null until an object called MirrorA exists;
    /// the occupied-tile test relies on that null.
    /// </summary>
    static GameObject MirrorA { get { return Find("MirrorA"); } }
    static LaserCannon Cannon { get { return Object.FindObjectOfType<LaserCannon>(); } }
    /// <summary>
    /// The in-level control canvas; its alpha and interactable flag show whether the introduction
    /// has handed control to the player yet.
    /// </summary>
    static CanvasGroup Controls { get { return Find("GameGUICanvas").GetComponent<CanvasGroup>(); } }

    [Fact]
    public void LoadingALevelRunsItsIntroductionThenHandsOverTheControls()
    {
        Boot();
        Press("NewButton");
        // Straight after the press the loading panel and the stage and level titles are up; half a
        // second later the panel is gone.
        Assert.True(Shown("LoadingPanel"));
        Assert.Equal("Shore", TextOf("StageText"));
        Assert.Equal("01. \"First Light\"", TextOf("LevelText"));
        Wait(0.5f);
        Assert.False(Shown("LoadingPanel"));
        // The ambience clip is read from the fourth AudioSource on Sounds, so this depends on the
        // order of those components.
        Assert.Equal("AMBWaves", Sounds.Instance.GetComponents<AudioSource>()[3].clip.name);
        // During the introduction the controls are fully transparent and the gem mesh sits at zero
        // scale.
        Assert.Equal(0f, Controls.alpha);
        Transform gemMesh = Find("Diamond").transform.FindChild("Mesh");
        Assert.Equal(Vector3.zero, gemMesh.localScale);

        // Timing trace: 0.5 s plus 1.5 s gives 2 s after the press, by which time the gem has
        // grown in. Another 1.1 s (3.1 s in all) and the cannon's test shot is on and the controls
        // are live.
        Wait(1.5f);
        Assert.NotEqual(Vector3.zero, gemMesh.localScale);
        Wait(1.1f);
        Assert.True(Cannon.IsOn);
        Assert.False(Shown("LevelIntroduction"));
        Assert.True(Controls.interactable);
        Assert.Equal("1", Find("ButtonMirrorTypeA").GetComponentInChildren<Text>().text);
        Assert.False(Shown("ButtonWarpInMovable"));
        // At 5.1 s the test shot has switched itself off, and the whole run logged no errors.
        Wait(2);
        Assert.False(Cannon.IsOn);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void SkippingTheIntroductionStartsAtOnce()
    {
        Boot();
        Press("NewButton");
        Wait(0.5f);
        // Continue during the introduction jumps straight to the hand-over in the same frame:
        // spawn sound, cannon on and controls interactable, with the continue button no longer
        // interactable.
        Press("ContinueButton");
        Assert.Equal("SFXEntitySpawnFloor", Sounds.Instance.GetComponents<AudioSource>()[0].lastOneShot.name);
        Assert.True(Cannon.IsOn);
        Assert.True(Controls.interactable);
        Assert.False(GameController.Instance.levelIntroduction.continueButton.interactable);
        Wait(0.5f);
        Assert.False(Shown("LevelIntroduction"));
        // Three seconds later, when the introduction would have ended on its own, the controls are
        // still interactable.
        Wait(3);
        Assert.True(Controls.interactable);
    }

    [Fact]
    public void TheLevelScriptGetsStep1WhenTheControlsAreHandedOver()
    {
        // The layout extra adds a LevelScript object carrying LSTutorialFour; the check is only
        // its effect, a hint shown half a second after the hand-over.
        Layouts.Use("Level_1_1", () => SceneKit.Obj("LevelScript").AddComponent<LSTutorialFour>());
        StartFirstLevel();
        Wait(0.5f);
        Assert.True(HintManager.instance.HintShown);
        Assert.True(Object.FindObjectOfType<Hint>().shown);
    }

    [Fact]
    public void ATileTapSpawnsTheChosenMirrorAndTheHighlightFollowsTheChoice()
    {
        StartFirstLevel();
        // Tile names carry grid coordinates. FloorTile -4 0 is the cannon's tile, so it keeps the
        // plain material while free tiles switch to the highlight.
        Renderer tile = Find("FloorTile 2 2").GetComponent<Renderer>();
        Renderer cannonTile = Find("FloorTile -4 0").GetComponent<Renderer>();
        Press("ButtonMirrorTypeA");
        Assert.Equal("FloorTileHighlight", tile.sharedMaterial.name);
        Assert.Equal("FloorTile", cannonTile.sharedMaterial.name);

        // The first level holds one mirror A. Placing it empties that count, hides its button,
        // clears the selection and removes the highlight.
        Tap(2, 2);
        Assert.Equal(new Vector3(2, 0, 2), MirrorA.transform.position);
        Assert.Equal(0, InventoryManager.instance.AmountMirrorsA());
        Assert.False(Shown("ButtonMirrorTypeA"));
        Assert.Equal(SelectedSpawnItem.NULL, GameControlsGUI.instance.guiSpawnControls.selectedSpawnItem);
        Assert.Equal("FloorTile", tile.sharedMaterial.name);

        // With nothing selected, a tap on a free tile spawns nothing and moves the selection to
        // mirror B. A second tap places it, leaving the inventory at zero.
        Tap(-2, -2);
        Assert.Equal(SelectedSpawnItem.MIRROR_B, GameControlsGUI.instance.guiSpawnControls.selectedSpawnItem);
        Tap(-2, -2);
        Assert.Equal(new Vector3(-2, 0, -2), Find("MirrorB").transform.position);
        Assert.Equal(0, InventoryManager.instance.AmountTotal());
    }

    [Fact]
    public void ATapOnAnOccupiedTileSpawnsNothing()
    {
        StartFirstLevel();
        Press("ButtonMirrorTypeA");
        // The cannon occupies (-4, 0), so the tap is refused and the mirror stays in the
        // inventory.
        Tap(-4, 0);
        Assert.Null(MirrorA);
        Assert.Equal(1, InventoryManager.instance.AmountMirrorsA());
    }

    [Fact]
    public void WarpPiecesArePlacedOnTheMarkerOnly()
    {
        // Builds an EntitySpawn whose createdPrefab, set by name through SceneKit.Set, is a
        // movable warp-in piece with a selection marker. That gives the level one WarpInMovable in
        // its inventory.
        Layouts.Use("Level_1_1", () =>
        {
            GameObject spawn = SceneKit.Obj("EntitySpawn", GameObject.Find("Level").transform);
            WarpInMovable piece = Layouts.WarpIn<WarpInMovable>(spawn.transform, 0, 0);
            piece.gameObject.AddComponent<EntityInteractive>();
            SceneKit.Obj("MarkerUserSelected", piece.transform).AddComponent<MeshRenderer>().gameObject.AddComponent<MarkerUserSelected>();
            SceneKit.Set(spawn.AddComponent<EntitySpawn>(), "createdPrefab", piece.gameObject);
        });
        StartFirstLevel();
        Assert.Equal(1, InventoryManager.instance.AmountWarpInMovable());
        // With no marker placed the button spawns nothing and logs a 100 ms vibration.
        Press("ButtonWarpInMovable");
        Assert.Null(Find("WarpInMovable"));
        Assert.Contains(Engine.log, l => l == "Vibrate 100 ms");

        // The tap sets the marked tile; the next press places the piece there, at (2, -2).
        Tap(2, -2);
        Press("ButtonWarpInMovable");
        Assert.Equal(new Vector3(2, 0, -2), Find("WarpInMovable").transform.position);
    }

    [Fact]
    public void DraggingSnapsToTheGridAndRotationTurnsTheSelectedMirror()
    {
        StartFirstLevel();
        Press("ButtonMirrorTypeA");
        Tap(-2, -2);
        // After the drag from (-2, -2) the mirror sits exactly on (0, 0), a grid point.
        Commands.Drag(-2, -2, 0.7f, 0.6f);
        Assert.Equal(new Vector3(0, 0, 0), MirrorA.transform.position);
        EntityInteractiveRotatable rotatable = MirrorA.GetComponent<EntityInteractiveRotatable>();

        // A tap on an empty tile deselects and hides the rotate buttons. A tap on the mirror's
        // tile selects it again and turns on its marker renderer.
        Tap(4, 4);
        Assert.Null(EntityInteractiveController.instance.Selected);
        Assert.False(Shown("ButtonRotateRight"));
        Tap(0, 0);
        Assert.Equal(MirrorA, EntityInteractiveController.instance.Selected.gameObject);
        Assert.True(MirrorA.GetComponentInChildren<MarkerUserSelected>().GetComponent<Renderer>().enabled);

        // Worked angles: each right press adds 90, so the placed mirror's 45 becomes 135. Two left
        // presses give 45 and then -45, read as 315. The reflector's world yaw matches to 3
        // decimals once the half-second turn has played.
        Press("ButtonRotateRight");
        Wait(0.5f);
        Assert.Equal(135f, rotatable.Angle());
        Assert.Equal(135f, Find("Reflector").transform.eulerAngles.y, 3);
        Press("ButtonRotateLeft");
        Press("ButtonRotateLeft");
        Wait(0.5f);
        Assert.Equal(315f, rotatable.Angle());
        Assert.Equal(315f, Find("Reflector").transform.eulerAngles.y, 3);
    }

    [Fact]
    public void AMirrorSetAtAnAngleTurnsOnFromThatAngle()
    {
        // The layout presets the scene's MirrorA reflector to 135 degrees. One right turn then
        // reads 225 (135 + 90), so rotation starts from the reflector's existing yaw.
        Layouts.Use("Level_1_1", () => GameObject.Find("MirrorA").transform.FindChild("Reflector").localEulerAngles = new Vector3(0, 135, 0));
        StartFirstLevel();
        Press("ButtonMirrorTypeA");
        Tap(0, 0);
        Press("ButtonRotateRight");
        Assert.Equal(225f, MirrorA.GetComponent<EntityInteractiveRotatable>().Angle());
    }

    [Fact]
    public void TheBeamReflectsOnTheMirrorAndCatchesTheGem()
    {
        StartFirstLevel();
        SolveLevel();
        Wait(0.1f);
        // The ray has three points: the cannon, the bounce at the mirror just left of x = 0, and
        // an end beyond z = 100 after the gem is caught.
        ArcReactor_Launcher.RayInfo ray = Object.FindObjectOfType<LaserBeamSpawn>().RayInfo;
        Assert.Equal(3, ray.shape.Length);
        Assert.InRange(ray.shape[1].position.x, -0.2f, 0f);
        Assert.True(ray.shape[2].position.z > 100);
        Assert.Equal("1/1", TextOf("DiamondsText"));
        Assert.Equal("x1", TextOf("ComboText"));
        // A gem catch logs a 10 ms vibration, unlike the 100 ms one logged when a placement is
        // refused.
        Assert.Contains(Engine.log, l => l == "Vibrate 10 ms");
    }

    [Fact]
    public void ABlockStopsTheBeam()
    {
        // The block at (-2, 0) lies between the cannon and the mirror. The ray keeps two points
        // and ends near x = -2.9, the block's face (-2 minus half of its 1.8-wide collider), with
        // exactly one block-hit effect spawned.
        Layouts.Use("Level_1_1", () => Layouts.Block(-2, 0));
        StartFirstLevel();
        SolveLevel();
        Wait(0.1f);
        ArcReactor_Launcher.RayInfo ray = Object.FindObjectOfType<LaserBeamSpawn>().RayInfo;
        Assert.Equal(2, ray.shape.Length);
        Assert.Equal(-2.9f, ray.shape[1].position.x, 1);
        Assert.Equal("0/1", TextOf("DiamondsText"));
        Assert.Single(Object.FindObjectsOfType(typeof(ParticleSystem)), p => p.name == "FXBlockHit(Clone)");
    }

    [Fact]
    public void GemsInOneBeamMakeACombo_AndAreLostWhenTheBeamEnds()
    {
        // Two extra gems make three in all, and the beam collects two in one shot, giving x2. When
        // the beam switches off about three seconds later the count falls back to 0/3 and the
        // level stays uncleared.
        Layouts.Use("Level_1_1", () => { Layouts.Gem(0, 2); Layouts.Gem(4, 4); });
        StartFirstLevel();
        SolveLevel();
        Wait(0.1f);
        Assert.Equal("2/3", TextOf("DiamondsText"));
        Assert.Equal("x2", TextOf("ComboText"));
        Wait(3);
        Assert.False(Cannon.IsOn);
        Assert.Equal("0/3", TextOf("DiamondsText"));
        Assert.Equal(GameState.LEVEL, State);
    }

    [Fact]
    public void AWarpPairCarriesTheBeamOn()
    {
        // The reflected beam enters the warp-in at (0, 2), and a second beam spawn appears at the
        // warp-out (4, -4), heading forward (+z) toward the gem at (4, 4). That gives two beam
        // spawns and 1/2 gems.
        Layouts.Use("Level_1_1", () => { Layouts.WarpIn(0, 2); Layouts.WarpOut(4, -4); Layouts.Gem(4, 4); });
        StartFirstLevel();
        SolveLevel();
        Wait(0.3f);
        Assert.Equal(2, Object.FindObjectsOfType(typeof(LaserBeamSpawn)).Length);
        Assert.Equal("1/2", TextOf("DiamondsText"));
        Assert.True(Find("WarpOut").GetComponent<WarpOut>().currentOutAngles[0] == Vector3.forward);
        // At 1.6 s the cannon's beam still has ray info; by 2.8 s every beam spawn is gone and the
        // count is back to 0/2.
        Wait(1.3f);
        Assert.NotNull(Cannon.GetComponentInChildren<LaserBeamSpawn>().RayInfo);
        Wait(1.2f);
        Assert.Empty(Object.FindObjectsOfType(typeof(LaserBeamSpawn)));
        Assert.Equal("0/2", TextOf("DiamondsText"));
    }

    [Fact]
    public void ClearingALevelSlowsTimeUnlocksTheNextAndRatesTheShots()
    {
        StartFirstLevel();
        SolveLevel();
        Wait(0.1f);
        // Catching the last gem drops time scale to 0.2 while the state is still LEVEL. 1.2 s
        // later the clear is confirmed, time scale is back to 1 and the first clear sound has
        // played.
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal(GameState.LEVEL, State);
        Wait(1.2f);
        Assert.Equal(GameState.LEVEL_CLEARED, State);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("SFXLevelClear1", Sounds.Instance.GetComponents<AudioSource>()[0].lastOneShot.name);
        Wait(1);
        Assert.Equal("Tutorial complete!", TextOf("LevelClearedText"));
        Assert.Equal("Perfect!", TextOf("ResultText"));
        // Load has to succeed, and afterwards the save lists the first level as completed and the
        // next uid as unlocked.
        Assert.True(GameController.Instance.Load());
        Assert.Contains("IOYEM", Save.completedLevels);
        Assert.Contains("KXNBA", Save.unlockedLevels);

        Wait(2);
        // Continue opens the second level. There, two fire presses are made before the clear.
        Press("ContinueButton");
        Wait(1);
        Assert.Equal("Level_1_2", Application.loadedLevelName);
        Assert.Equal("KXNBA", Save.lastPlayedLevelUid);
        Wait(5);
        Press("ButtonFireA");
        Press("ButtonMirrorTypeA");
        Tap(0, 0);
        Press("ButtonRotateRight");
        Wait(0.5f);
        Press("ButtonFireA");
        Wait(4.5f);
        // With two shots fired the rating drops from Perfect! to Great!, and the clear text and
        // sound differ from the tutorial's.
        Assert.Equal("Level cleared!", TextOf("LevelClearedText"));
        Assert.Equal("Great!", TextOf("ResultText"));
        Assert.Equal("SFXLevelClear2", Sounds.Instance.GetComponents<AudioSource>()[0].lastOneShot.name);
        // Finishing the stage's last level returns to the main menu in stage select, with the
        // stage recorded as completed and a further level unlocked.
        Press("ContinueButton");
        Wait(1);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Contains("VYDJT", Save.completedStages);
        Assert.Contains("TQWEL", Save.unlockedLevels);
        Assert.Equal(MenuController.State.STAGE_SELECT, MenuController.Instance.state);
    }

    [Fact]
    public void LosingTheGemDuringTheSlowMotionCancelsTheClear()
    {
        StartFirstLevel();
        SolveLevel();
        Wait(0.1f);
        Assert.Equal(0.2f, Time.timeScale);
        // Turning the mirror during the 0.2 slow motion takes the beam off the gem: time scale
        // returns to 1, the clear is dropped and the count resets.
        Press("ButtonRotateRight");
        Wait(0.1f);
        Assert.Equal(1f, Time.timeScale);
        Wait(2);
        Assert.Equal(GameState.LEVEL, State);
        Assert.Equal("0/1", TextOf("DiamondsText"));
    }

    [Fact]
    public void TheDebugKeyClearsTheLevel()
    {
        StartFirstLevel();
        // The c key sets LEVEL_CLEARED at once. Within a second time scale is 1 and the level is
        // saved as completed.
        Commands.Key("c");
        Assert.Equal(GameState.LEVEL_CLEARED, State);
        Wait(1);
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("IOYEM", Save.completedLevels);
    }

    [Fact]
    public void TheLastMainStageEndsWithTheCredits()
    {
        Boot();
        // Loads a level directly by uid, bypassing the menus; its clear ends with the credits
        // panel instead of stage select.
        GameController.Instance.LoadLevel("WEMXC");
        Wait(5);
        SolveLevel();
        Wait(4);
        Press("ContinueButton");
        Wait(1);
        Assert.Contains("RIGST", Save.completedStages);
        Assert.Equal(MenuController.State.CREDITS, MenuController.Instance.state);
    }

    [Fact]
    public void HintsNeedAFinishedAdAndLowerTheRating()
    {
        StartFirstLevel();
        Press("ButtonHint");
        Assert.Equal("Watch a short video to reveal the hints?", TextOf("DialogTitle"));
        Press("NoButton");
        Assert.False(Shown("DialogCanvas"));

        Press("ButtonHint");
        Press("YesButton");
        // With no ad ready, Yes shows the no-connection message. A later Escape on the dialog
        // closes it without logging errors.
        Assert.Equal("No connection. Please check your internet connection.", TextOf("DialogTitle"));
        Press("OkButton");
        Assert.False(HintManager.instance.HintShown);
        Press("ButtonHint");
        Press("YesButton");
        Commands.Key("escape");
        Assert.False(Shown("DialogCanvas"));
        Assert.Empty(Engine.errors);

        // SetReadyForTest makes an ad available with a fixed outcome. A skipped ad grants no hint;
        // a finished one hides the hint button and shows the hint and its effect.
        Advertisement.SetReadyForTest(true, ShowResult.Skipped);
        Press("ButtonHint");
        Press("YesButton");
        Assert.False(HintManager.instance.HintShown);

        Advertisement.SetReadyForTest(true, ShowResult.Finished);
        Press("ButtonHint");
        Press("YesButton");
        Assert.False(Shown("ButtonHint"));
        Wait(0.5f);
        Assert.True(Find("Hint(Clone)").GetComponent<Hint>().shown);
        Assert.True(Shown("HintFX"));

        SolveLevel();
        Wait(3);
        // Solving with the hint revealed rates Ok!, below the Perfect! of the same solve without
        // it.
        Assert.Equal("Ok!", TextOf("ResultText"));
    }

    [Fact]
    public void PauseResumesByButtonAndBackKey_AndQuitsTheLevel()
    {
        StartFirstLevel();
        Press("ButtonPause");
        Wait(0.1f);
        Assert.Equal(GameState.PAUSED, State);
        Assert.Equal("\"First Light\"", TextOf("LevelName"));
        Assert.False(Controls.interactable);
        // Pausing disables the controls, hides StageController, enables the camera blur and
        // switches the mixer to the Paused snapshot; Resume restores Unpaused.
        Assert.False(Shown("StageController"));
        Assert.True(Find("MainCamera").GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled);
        Assert.Equal("Paused", Sounds.Instance.SFXAudioMixer.audioMixer.activeSnapshot.name);
        Press("ResumeButton");
        Assert.Equal(GameState.LEVEL, State);
        Assert.Equal("Unpaused", Sounds.Instance.SFXAudioMixer.audioMixer.activeSnapshot.name);
        Assert.False(Shown("PausePanel"));

        // Escape toggles pause both ways. Options replaces the pause panel until its back button
        // is pressed.
        Commands.Key("escape");
        Assert.Equal(GameState.PAUSED, State);
        Press("OptionsButton");
        Assert.True(Shown("OptionsBG"));
        Assert.False(Shown("PausePanel"));
        Press("OptionsBackButton");
        Assert.True(Shown("PausePanel"));
        Commands.Key("escape");
        Assert.Equal(GameState.LEVEL, State);

        // In the quit confirmation, No and Escape both leave the game paused on the pause panel.
        // Yes loads the main menu and clears pauseMenuLoaded.
        Press("ButtonPause");
        Press("QuitButton");
        Press("NoButton");
        Assert.True(Shown("PausePanel"));
        Press("QuitButton");
        Commands.Key("escape");
        Assert.False(Shown("DialogCanvas"));
        Assert.True(Shown("PausePanel"));
        Assert.Equal(GameState.PAUSED, State);
        Press("QuitButton");
        Press("YesButton");
        Wait(1);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(GameState.MAIN_MENU, State);
        Assert.False(GameManager.pauseMenuLoaded);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void PauseHoldsTheIntroduction()
    {
        Boot();
        Press("NewButton");
        // Pausing one second into the introduction holds it: after three paused seconds the
        // controls are still off and the cannon has not fired. After Resume the rest plays out.
        Wait(1);
        Commands.Key("escape");
        Wait(3);
        Assert.False(Controls.interactable);
        Assert.False(Cannon.IsOn);
        Press("ResumeButton");
        Wait(3);
        Assert.True(Controls.interactable);
    }

    [Fact]
    public void ExitFromPauseQuitsTheApp()
    {
        StartFirstLevel();
        Press("ButtonPause");
        Press("ExitButton");
        // Exit only raises the quit request once Yes is pressed.
        Assert.False(Engine.quitRequested);
        Press("YesButton");
        Assert.True(Engine.quitRequested);
    }
}
