/*
 * Runs a scripted tutorial that teaches spawning, moving, rotating and firing mirrors, one step at
 * a time. The integer step drives everything: each StepN method prepares the UI and pointers for
 * stage N, and Update polls the matching PassStepN every frame until it returns true. Floor
 * touches reach the tutorial through the FloorController event and are stored in markedTile, which
 * PassStep2 and PassStep5 compare against the expected tiles. Reset restores the normal controls
 * and is called from both OnLevelCleared and OnLevelExited before the component destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class LSIntroduceControls : BaseClass {

    /// <summary>
    /// Tile the player must tap in step 2 to place the first mirror, and the drag origin shown by
    /// the swipe pointer in step 3.
    /// </summary>
    public FloorTile firstTileToTouch;
    /// <summary>
    /// Tile the player must tap in step 5 to place the second mirror.
    /// </summary>
    public FloorTile secondTileToTouch;

    /// <summary>
    /// Drag destination for the first mirror; PassStep3 requires the mirror's position to equal
    /// this tile's position exactly.
    /// </summary>
    public FloorTile firstTileToMoveTo;

    public StageController stageController;

    GameObject buttonCameraPan;
    GameObject buttonHint;
    GameObject buttonPause;

    /// <summary>
    /// Captured from the selected entity in PassStep2, and only if it is still null, so a later
    /// step-2 pass keeps the first capture.
    /// </summary>
    EntityInteractive firstMirror;
    EntityInteractive secondMirror;

    /// <summary>
    /// Laser-on count snapshotted in Step8; PassStep8 passes only once the live count exceeds it.
    /// </summary>
    int laserTurnedOnAmount = 0;

    /// <summary>
    /// 0 means no tutorial step is active. LevelController.EnableInteraction sends Step1 to an
    /// object named LevelScript, which is the only shown way this leaves 0.
    /// </summary>
    int step = 0;

    public FloorTile markedTile;

    public GameObject SwipeTarget;

	/// <summary>
	/// Hides the fire button image and turns off tile highlighting. The first move tile is locked
	/// until step 2 passes. DontDestroyOnLoad keeps the object across scene loads until it destroys
	/// this component.
	/// </summary>
	public override void OnLevelLoaded ()
	{
		GameControlsGUI.instance.ButtonFireA.GetComponent<Image> ().enabled = false;

		FloorController.instance.OnUserTouchedFloor += HandleOnUserTouchedFloor;

        FloorController.instance.highlightAvailableTiles = false;
        firstTileToMoveTo.interactive = false;

        DontDestroyOnLoad(this.gameObject);

	}

	public override void OnLevelCleared ()
	{
		// Reset unsubscribes again; removing a handler that is already gone from a C# event does
		// nothing.
		FloorController.instance.OnUserTouchedFloor -= HandleOnUserTouchedFloor;
        gameObject.SetActive(false);
        Reset();

        // Destroys only this component; the GameObject has already been deactivated here and again
        // inside Reset.
        Destroy(this);
	}

	public override void OnLevelExited ()
    {
        print("OnLevelExited");
        Reset();
		
        Destroy(this);
	}

    /// <summary>
    /// Undoes the tutorial's UI restrictions: highlighting, rotate and fire images, and basic
    /// controls. It also re-shows the camera pan button if Update found and hid it.
    /// </summary>
    void Reset ()
    {
        FloorController.instance.highlightAvailableTiles = true;
        GameControlsGUI.instance.ButtonRotateLeft.GetComponent<Image> ().enabled = true;
        GameControlsGUI.instance.ButtonRotateRight.GetComponent<Image> ().enabled = true;
        GameControlsGUI.instance.ButtonFireA.GetComponent<Image> ().enabled = true;

        FloorController.instance.OnUserTouchedFloor -= HandleOnUserTouchedFloor;

        GameControlsGUI.instance.ShowBasicControls();
        if (buttonCameraPan) buttonCameraPan.SetActive(true);
        gameObject.SetActive(false);
    }

	/// <summary>
	/// GameObject.Find only returns active objects, so each button is searched for every frame
	/// until it appears, then hidden once. The kept reference stops it from being searched for
	/// again.
	/// </summary>
	void Update ()
    {
        // Find some buttons
        if (buttonCameraPan == null)
        {
            buttonCameraPan = GameObject.Find("ButtonCameraPan");
            if (buttonCameraPan)
            {
                buttonCameraPan.gameObject.SetActive(false);
            }
        }

        // Get Buttons
        if (buttonHint == null)
        {
            buttonHint = GameObject.Find("ButtonHint");
            if (buttonHint)
            {
                buttonHint.gameObject.SetActive(false);
            }
        }

        // Get References
       
        if (stageController == null)
        {
            // Throws if no object named StageController exists, because GetComponent is called on
            // the Find result without a null check.
            stageController = GameObject.Find("StageController").GetComponent<StageController>();
        }
        
        // Pass Steps

        switch (step)
        {
            case 1:

                if (PassStep1())
                {
                    TutorialPointers.instance.pointerRightSingleTap.Hide();
                    PassedStep();
                    Invoke("Step2", 0.5f);
                }
            break;

            case 2:

                if (PassStep2())
                {
                    firstTileToMoveTo.interactive = true;
                    firstTileToTouch.interactive = false;
                    PassedStep();
                    TutorialPointers.instance.pointerRightSingleTap.Hide();
                    Invoke("Step3", 0.5f);
                }

            break;

            case 3:

                // Enable floor interaction while the mirror is dragged
                if (firstMirror.GetComponent<EntityInteractiveMovable>().isDraging)
                {
                    // Step3 turns floor interaction off; it is switched back on only while the
                    // mirror is being dragged.
                    FloorController.instance.interactive = true;
                }

            if (PassStep3())
            {
                PassedStep();
                TutorialPointers.instance.pointerRightMoveLeft.Hide();
                Invoke("Step4", 0.2f);

            }

            break;

             case 4:

            if (PassStep4())
            {
                PassedStep();
                Step5();

            }

            break;


            case 5:

            if (PassStep5())
            {
                PassedStep();
                Step6();
                print("step is 6");

            }

            break;

            case 6:

            // Unlike the other cases, no chime plays here; Step7 sets step to 7 directly.
            if (PassStep6())
            {
                TutorialPointers.instance.pointerRightSingleTap.Hide();
                  
                Step7();

            }

            break;

            case 7:

            if (PassStep7())
            {
                PassedStep();
                Step8();

            }
            break;

            case 8:

            // Re-checks the angle each frame. If the player rotates the mirror away from a passing
            // angle, Step7 sends the tutorial back to the rotation step. While the angle still
            // passes, PassStep7 just sets step to 8 again.
            if (!PassStep7())
            {
                Step7();
            }

            if (PassStep8())
            {
                PassedStep();
                Step9();
            }


            break;


        }

	}

	/// <summary>
	/// Runs for every floor touch. In steps 2 and 5 a wrong tile gives a 100 ms vibration, but the
	/// tile is still stored in markedTile. The PassStep comparison then fails, so the player stays
	/// on that step.
	/// </summary>
	void HandleOnUserTouchedFloor (FloorTile tile)
    {
        switch(step)
        {
            
            case 2:

                if (tile != firstTileToTouch)
                {
                    print("wrong tile!");
                    
                    Vibration.Vibrate(100);
                }

            break;

            case 5:

                if (tile != secondTileToTouch)
                {
                    print("wrong tile!");
                    Vibration.Vibrate(100);


                }

                break;

        }

        markedTile = tile;
       
	}

    void PassedStep ()
    {
        Sounds.Instance.Play(Sounds.Instance.SFXTutorialChimeCorrect, false);
    }

    #region Steps

    bool PassStep1 ()
    {
        
        // Passes as soon as the spawn controls report mirror A as selected, however it was chosen.
        if (GameControlsGUI.instance.guiSpawnControls.selectedSpawnItem == SelectedSpawnItem.MIRROR_A)
        {
            step = 2;
            return true;
        }
        return false;

    }

    bool PassStep2()
    {

        if (markedTile == firstTileToTouch)
        {
            
          if (firstMirror == null)
          {
                // Assumes the placed mirror is the currently selected entity at the moment the
                // tile matches.
                firstMirror = EntityInteractiveController.instance.Selected.GetComponent<EntityInteractive>();

          }

            step = 3;
            return true;

        }
        return false;

    }

    bool PassStep3()
    {
        
        // Must have mirror
        if (EntityInteractiveController.instance.Selected == null && firstMirror == null)
        {
            return false;
        }
        

        // Requires an exact Vector3 match and that dragging has ended, so the step passes only
        // after the mirror is dropped on the target tile.
        if (firstMirror.transform.position == firstTileToMoveTo.transform.position && !firstMirror.GetComponent<EntityInteractiveMovable>().isDraging)
        {
            step = 4;
            return true;
        }
        

        return false;

    }

    bool PassStep4 ()
    {

        if (GameControlsGUI.instance.guiSpawnControls.selectedSpawnItem == SelectedSpawnItem.MIRROR_A)
        {
            step = 5;
            return true;
        }

        return false;
    }

    bool PassStep5 ()
    {
        if (markedTile == secondTileToTouch)
        {

            // Unlike step 2, this overwrites secondMirror on every pass.
            secondMirror = EntityInteractiveController.instance.Selected.GetComponent<EntityInteractive>();

            step = 6;
            return true;

        }

        return false;

    }

    bool PassStep6 ()
    {
        // Must have mirror
        if (EntityInteractiveController.instance.Selected == null && secondMirror == null)
        {
            return false;
        }



        return true;
    }

    bool PassStep7 ()
    {

        // Passed 
        if (secondMirror.GetComponent<EntityInteractiveRotatable>().Angle() == 135 || secondMirror.GetComponent<EntityInteractiveRotatable>().Angle() == 315)
        {
            step = 8;

            return true;
        }



        return false;

    }

    bool PassStep8 ()
    {
        // Example: if two user lasers were on when Step8 ran, this passes when the count reaches
        // three.
        if ( LaserCannonManager.instance.UserLaserTurnedOnCount() > laserTurnedOnAmount)
        {
            step = 9;

            return true;
        }

        return false;
    }

    #endregion

    #region Step Setups

    /// <summary>
    /// Enables spawning while blocking stage interaction, and points at the mirror A button found
    /// by name.
    /// </summary>
    void Step1 ()
    {
        GameControlsGUI.instance.guiSpawnControls.Enable ();
        stageController.interactive = false;
        GameControlsGUI.instance.HideBasicControls();

        // Point out the mirror button
        TutorialPointers.instance.pointerRightSingleTap.Show();
        TutorialPointers.instance.pointerRightSingleTap.TargetTransformUI = GameObject.Find("ButtonMirrorTypeA").transform;

        step = 1;
    }

    void Step2 ()
    {
        
        stageController.interactive = true;
        TutorialPointers.instance.gameObject.SetActive(true);
        TutorialPointers.instance.pointerRightSingleTap.Show();
        TutorialPointers.instance.pointerRightSingleTap.TargetTransformWorld = firstTileToTouch.transform;

        // Spawn controls are disabled once a mirror type is picked, so the only action left is
        // tapping the floor.
        GameControlsGUI.instance.guiSpawnControls.Disable();

        step = 2;
    }

    void Step3 ()
    {
        // Clears the selection so the spawn item chosen in step 1 does not stay active during the
        // drag step.
        GameControlsGUI.instance.guiSpawnControls.selectedSpawnItem = SelectedSpawnItem.NULL;
        GameControlsGUI.instance.guiSpawnControls.Disable();

        firstTileToMoveTo.interactive = true;

        FloorController.instance.interactive = false;
        stageController.interactive = true;

        TutorialPointers.instance.pointerRightSingleTap.Hide();

		// show mirror swipe left
        TutorialPointers.instance.pointerRightMoveLeft.TargetTransformWorld = SwipeTarget.transform;
        // The swipe pointer animates from the first tapped tile to the move target in world space.
        TutorialPointers.instance.pointerRightMoveLeft.startPos = firstTileToTouch.transform.position;
        TutorialPointers.instance.pointerRightMoveLeft.endPos = firstTileToMoveTo.transform.position;
        TutorialPointers.instance.pointerRightMoveLeft.Show();

        step = 3;
    }

    void Step4 ()
    {

        GameControlsGUI.instance.guiSpawnControls.Enable();
        FloorController.instance.interactive = false;
        stageController.interactive = false;
        TutorialPointers.instance.pointerRightSingleTap.Show();
        TutorialPointers.instance.pointerRightSingleTap.TargetTransformUI = GameObject.Find("ButtonMirrorTypeA").transform;

        step = 4;
        
    }

    void Step5 ()
    {

        GameControlsGUI.instance.guiSpawnControls.Hide(false);
        FloorController.instance.interactive = true;
        stageController.interactive = true;

        firstTileToTouch.interactive = false;
        firstTileToMoveTo.interactive = false;
        secondTileToTouch.interactive = true;

        // hide / disable first mirror
        firstMirror.GetComponent<EntityInteractiveMovable>().enabled = false;
        firstMirror.GetComponent<EntityInteractiveRotatable>().enabled = false;

        firstMirror.markerUserSelected.gameObject.SetActive(false);

        // Point out second square to touch:

        TutorialPointers.instance.pointerRightSingleTap.Show();
        TutorialPointers.instance.pointerRightSingleTap.TargetTransformWorld = secondTileToTouch.transform;


        step = 5;

    }

    void Step6 ()
    {
        stageController.interactive = false;


        // turn off left / right, turn on A button
        TutorialPointers.instance.pointerRightSingleTap.Show();

        // The rotate buttons' images are hidden but the rotation controls themselves are not
        // disabled here; Step7 restores the images.
        GameControlsGUI.instance.ButtonRotateLeft.GetComponent<Image> ().enabled = false;
        GameControlsGUI.instance.ButtonRotateRight.GetComponent<Image> ().enabled = false;

        // Enable A button
        GameControlsGUI.instance.ButtonFireA.GetComponent<Image> ().enabled = true;
        GameControlsGUI.instance.ShowControlsFire();
        GameControlsGUI.instance.ShowBasicControls();

        step = 6;

    }

    void Step7 ()
    {
        TutorialPointers.instance.pointerRightSingleTap.Show();
        GameControlsGUI.instance.ButtonRotateLeft.GetComponent<Image> ().enabled = true;
        GameControlsGUI.instance.ButtonRotateRight.GetComponent<Image> ().enabled = true;
        GameControlsGUI.instance.ShowControlsRotation();
        TutorialPointers.instance.pointerRightSingleTap.TargetTransformUI = GameControlsGUI.instance.ButtonRotateRight.transform;
        
        step = 7;

    }

    void Step8 ()
    {

        GameControlsGUI.instance.ButtonRotateLeft.GetComponent<Image> ().enabled = false;
        GameControlsGUI.instance.ButtonRotateRight.GetComponent<Image> ().enabled = false;
        // Snapshot taken before pointing at the fire button, so that only firings after this
        // moment count.
        laserTurnedOnAmount = LaserCannonManager.instance.UserLaserTurnedOnCount ();
        TutorialPointers.instance.pointerRightSingleTap.Show();
        TutorialPointers.instance.pointerRightSingleTap.TargetTransformUI = GameObject.Find("ButtonFireA").transform;
        
        step = 8;

    }

    void Step9()
    {
        // Final step: no case handles 9, so Update stops advancing and the stage stays
        // interactive.
        stageController.interactive = true;
        TutorialPointers.instance.pointerRightSingleTap.Hide();
        step = 9;
    }

    #endregion

}
