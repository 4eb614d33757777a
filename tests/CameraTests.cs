/*
 * Checks the camera controls of a level by running the engine one frame at a time. Touches are set
 * through Input.SetTouches before each Engine.Frame, and buttons are pressed by name or through
 * Engine.Pointer. Each test then compares the main camera's position, rotation and projection, and
 * the saved settings, with the expected values. The last two tests register a Level_1_1 layout
 * that adds an intro camera before Boot, so they cover what happens while a new game's level
 * loads.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class CameraTests : GameTest
{
    static Transform Cam { get { return Find("MainCamera").transform; } }

    /// <summary>
    /// deltaPosition is set apart from position, so a touch can report movement that its position
    /// does not show.
    /// </summary>
    static Touch At(float x, float y, TouchPhase phase, float dx = 0, float dy = 0)
    {
        return new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase };
    }

    /// <summary>
    /// Each call runs exactly one frame with these touches.
    /// </summary>
    static void Touches(params Touch[] touches)
    {
        Input.SetTouches(touches);
        Engine.Frame();
    }

    [Fact]
    public void TheViewButtonTogglesBetween3DAnd2DAndSavesTheView()
    {
        StartFirstLevel();
        Press("ButtonCameraView");
        Wait(1);
        Assert.True(Cam.position == new Vector3(0, 22, 0));
        Assert.Equal(10.5f, Cam.GetComponent<Camera>().orthographicSize);
        // Loading back before reading Save.settings checks the view that was stored, not only the
        // one in memory.
        Assert.True(GameController.Instance.Load());
        Assert.Equal(GameController.CameraView.View2D, Save.settings.cameraView);
        Press("ButtonCameraView");
        Wait(1);
        Assert.True(Cam.position == new Vector3(0, 14, -12));
        Assert.Equal(GameController.CameraView.View3D, Save.settings.cameraView);
    }

    [Fact]
    public void HoldingThePanButtonPansWithTheSecondFingerAndFlings()
    {
        StartFirstLevel();
        GameObject button = Find("ButtonCameraPan");
        Vector3 start = Cam.position;
        Touches(At(100, 300, TouchPhase.Stationary), At(500, 300, TouchPhase.Began));
        Touches(At(100, 300, TouchPhase.Stationary), At(500, 325, TouchPhase.Moved, 0, 25));
        // With the pan button not held, the second finger's 25-pixel drag leaves the camera where
        // it was.
        Assert.True(Cam.position == start);

        Assert.True(Engine.Pointer(button, EventTriggerType.PointerDown));
        Touches(At(100, 300, TouchPhase.Stationary), At(500, 300, TouchPhase.Began));
        Touches(At(100, 300, TouchPhase.Stationary), At(500, 325, TouchPhase.Moved, 0, 25));
        // Worked number: 25 pixels times 0.019 gives 0.475 units, moved backward along the
        // camera's own z axis.
        Vector3 panned = start + Cam.rotation * new Vector3(0, 0, -25 * 0.019f);
        Assert.True(Cam.position == panned);

        Touches(At(100, 300, TouchPhase.Stationary), At(500, 325, TouchPhase.Ended));
        Wait(0.6f);
        // The camera goes on gliding after the finger lifts: 0.6 s later its world z is 2.5 below
        // the panned one, to three decimals.
        Assert.Equal(panned.z - 2.5f, Cam.position.z, 3);

        // Once the button is released, the same drag no longer moves the camera.
        Assert.True(Engine.Pointer(button, EventTriggerType.PointerUp));
        Vector3 released = Cam.position;
        Touches(At(100, 300, TouchPhase.Stationary), At(500, 300, TouchPhase.Began));
        Touches(At(100, 300, TouchPhase.Stationary), At(500, 325, TouchPhase.Moved, 0, 25));
        Assert.True(Cam.position == released);
    }

    [Fact]
    public void PinchingOutGoesOrthographicAndPinchingInRestoresTheView()
    {
        StartFirstLevel();
        Camera camera = Cam.GetComponent<Camera>();
        // The finger at 400 moves right by 40 and the one at 200 moves left by 40, so they move
        // apart.
        Touches(At(400, 300, TouchPhase.Moved, 40, 0), At(200, 300, TouchPhase.Moved, -40, 0));
        Assert.True(camera.orthographic);
        Assert.Equal(12f, camera.orthographicSize);
        Assert.Equal(-1f, Cam.position.z);
        // Now the fingers close in from 300 and 260, which returns to perspective at the 3D view's
        // position (0, 14, -12).
        Touches(At(300, 300, TouchPhase.Moved, -40, 0), At(260, 300, TouchPhase.Moved, 40, 0));
        Assert.False(camera.orthographic);
        Assert.True(Cam.position == new Vector3(0, 14, -12));
    }

    static void UseIntroLayout()
    {
        Layouts.Use("Level_1_1", () =>
        {
            GameObject intro = SceneKit.Obj("IntroCamera", null, 0, 30, -30);
            intro.AddComponent<Camera>();
            intro.AddComponent<AudioListener>();
            intro.AddComponent<GlitchEffect>();
            intro.AddComponent<IntroCamera>();
        });
    }

    [Fact]
    public void ASaved2DViewIsAppliedWhenALevelLoads()
    {
        UseIntroLayout();
        Boot();
        // Set after Boot but before the new game starts, so the level finds the 2D view already
        // chosen.
        Save.settings.cameraView = GameController.CameraView.View2D;
        Press("NewButton");
        Wait(5);
        Assert.True(Cam.position == new Vector3(0, 22, 0));
        Assert.Equal(10.5f, Cam.GetComponent<Camera>().orthographicSize);
        Assert.Empty(Engine.errors);
    }

    [Fact]
    public void AnIntroCameraFliesToTheMainCameraThroughTheStudio()
    {
        UseIntroLayout();
        Boot();
        Press("NewButton");
        Wait(0.3f);
        Camera intro = Find("IntroCamera").GetComponent<Camera>();
        Assert.True(intro.enabled);
        Assert.False(Cam.GetComponent<Camera>().enabled);
        Wait(1.3f);
        // Partway through, the intro camera lies strictly between its starting height of 30 and
        // the main camera's 14.
        Assert.InRange(intro.transform.position.y, 14.5f, 29.5f);
        Wait(1.5f);
        Assert.False(intro.enabled);
        Assert.True(Cam.GetComponent<Camera>().enabled);
        // After the flight ends, the intro camera is back at the position its layout gave it.
        Assert.True(intro.transform.position == new Vector3(0, 30, -30));
        Assert.Equal(1, CameraStudio.Instance.activeCameraIndex);
    }
}
