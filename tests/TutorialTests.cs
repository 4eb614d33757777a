/*
 * Plays the tutorial level scripts for controls, blocks, cannons and one-way mirrors on a rebuilt
 * Level_1_1. The tests press buttons, tap and drag tiles, and check where the tap pointer sits and
 * which hints show. ControlsTutorial puts a MirrorA in the inventory and points
 * LSIntroduceControls at three floor tiles named by grid coordinates; the private step counter is
 * read by reflection to follow its progress.
 */
using System.Reflection;
using UnityEngine;
using Xunit;
using static SceneKit;

public class TutorialTests : GameTest
{
    static TutorialPointer PointerTap { get { return TutorialPointers.instance.pointerRightSingleTap; } }

    static void ControlsTutorial()
    {
        Layouts.Use("Level_1_1", () =>
        {
            Floor floor = Object.FindObjectOfType<Floor>();
            Scenes.BuildInventoryMirror<MirrorA>(GameObject.Find("Level").transform, floor, new Vector3(4, 0, -4), false);
            LSIntroduceControls script = Obj("LevelScript").AddComponent<LSIntroduceControls>();
            script.firstTileToTouch = GameObject.Find("FloorTile 2 -2").GetComponent<FloorTile>();
            script.firstTileToMoveTo = GameObject.Find("FloorTile 0 -2").GetComponent<FloorTile>();
            script.secondTileToTouch = GameObject.Find("FloorTile 0 0").GetComponent<FloorTile>();
            // The swipe target is the same tile the mirror must be moved to.
            script.SwipeTarget = script.firstTileToMoveTo.gameObject;
        });
    }

    /// <summary>
    /// Reads the private field "step" by name; renaming that field makes GetField return null and
    /// this getter throw.
    /// </summary>
    static int Step { get { return (int)typeof(LSIntroduceControls).GetField("step", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Object.FindObjectOfType<LSIntroduceControls>()); } }

    [Fact]
    public void TheFirstLevelWalksThroughItsNineSteps()
    {
        ControlsTutorial();
        Boot();
        Press("NewButton");
        Wait(3);
        Assert.Equal(1, Step);
        Assert.False(Shown("ButtonHint"));
        Assert.False(Shown("BasicControls"));
        // At step 1 the pointer sits on the mirror button and touch input on the stage is off.
        Assert.True(PointerTap.transform.position == Find("ButtonMirrorTypeA").transform.position);
        Assert.False(Shown("StageTouchController"));

        Press("ButtonMirrorTypeA");
        Wait(0.6f);
        Assert.Equal(2, Step);
        Assert.False(Find("ButtonMirrorTypeA").GetComponent<UnityEngine.UI.Button>().interactable);
        // At step 2 the pointer moves to the screen position of tile (2, -2), and the mirror
        // button stops responding.
        Assert.True(PointerTap.transform.position == Camera.main.WorldToScreenPoint(new Vector3(2, 0, -2)));
        Commands.Tap(2, -2);
        Wait(0.6f);
        Assert.Equal(3, Step);
        Assert.True(Shown("PointerRightMoveLeft"));

        // Dragging the placed mirror from (2, -2) to (0, -2) moves it to that tile and advances to
        // step 4.
        Commands.Drag(2, -2, 0, -2);
        Wait(0.3f);
        Assert.Equal(4, Step);
        Assert.Contains(Object.FindObjectsOfType(typeof(MirrorA)), m => ((MirrorA)m).transform.position == new Vector3(0, 0, -2));
        Press("ButtonMirrorTypeA");
        Assert.Equal(5, Step);
        Commands.Tap(0, 0);
        Wait(0.1f);
        // Tapping (0, 0) jumps from step 5 to step 7 within 0.1 s, so step 6 passes with no input.
        Assert.Equal(7, Step);
        Assert.True(PointerTap.transform.position == Find("ButtonRotateRight").transform.position);
        Press("ButtonRotateRight");
        Wait(0.5f);
        Assert.Equal(8, Step);
        Press("ButtonFireA");
        Assert.Equal(9, Step);
        // Firing at step 9 finishes the tutorial and hides the pointer.
        Assert.False(PointerTap.gameObject.activeSelf);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void LeavingTheTutorialEarlyGivesTheFireButtonBack()
    {
        ControlsTutorial();
        Boot();
        Press("NewButton");
        Wait(3);
        // Quitting mid-tutorial through the pause menu must make the fire button's image visible
        // again.
        Commands.Key("escape");
        Press("QuitButton");
        Press("YesButton");
        Wait(1);
        Assert.True(GameControlsGUI.instance.ButtonFireA.GetComponent<UnityEngine.UI.Image>().enabled);
    }

    [Fact]
    public void AWrongTileVibratesAndDoesNotPassTheStep()
    {
        ControlsTutorial();
        Boot();
        Press("NewButton");
        Wait(3);
        Press("ButtonMirrorTypeA");
        Wait(0.6f);
        // Tapping (4, 4) instead of the expected tile logs a 100 ms vibration and leaves the step
        // at 2.
        Commands.Tap(4, 4);
        Wait(0.6f);
        Assert.Contains(Engine.log, l => l == "Vibrate 100 ms");
        Assert.Equal(2, Step);
    }

    [Fact]
    public void TheBlockTutorialRevealsTheHintsThenPointsAtTheMirrorButton()
    {
        Layouts.Use("Level_1_1", () => Obj("LevelScript").AddComponent<LSTutorialBlock>());
        StartFirstLevel();
        // The block tutorial shows the hints at once but keeps the hint button hidden; the pointer
        // appears after a second and goes away once the mirror button is pressed.
        Assert.True(HintManager.instance.HintShown);
        Assert.False(Shown("ButtonHint"));
        Wait(1);
        Assert.True(PointerTap.gameObject.activeSelf);
        Press("ButtonMirrorTypeA");
        Wait(0.1f);
        Assert.False(PointerTap.gameObject.activeSelf);
    }

    [Fact]
    public void TheCannonTutorialRevealsTheHintsAfterThreeSeconds()
    {
        Layouts.Use("Level_1_1", () => Obj("LevelScript").AddComponent<LSTutorialCannon>());
        Boot();
        Press("NewButton");
        Wait(2.5f);
        // Hints are still hidden 2.5 s after the level starts and shown by 3.5 s.
        Assert.False(HintManager.instance.HintShown);
        Wait(1);
        Assert.True(HintManager.instance.HintShown);
        Assert.False(Shown("ButtonHint"));
    }

    [Fact]
    public void TheOneWayTutorialRevealsTheHintOfItsMirror()
    {
        Layouts.Use("Level_1_1", () =>
            Obj("LevelScript").AddComponent<LSTutorialOneWay>().mirrorToAutoHint = GameObject.Find("MirrorA").GetComponent<Mirror>());
        StartFirstLevel();
        // Only the Hint of the assigned mirror is shown; the manager-wide hint flag stays off.
        Assert.True(Find("Hint(Clone)").GetComponent<Hint>().shown);
        Assert.False(HintManager.instance.HintShown);
    }
}
