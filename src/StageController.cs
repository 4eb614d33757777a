/*
 * Turns pointer events from the touch controller into level actions: selecting and dragging
 * interactive entities, stopping player laser cannons, and spawning mirrors onto clear floor
 * tiles. Pointer down checks the hit for an interactive entity, a movable one, then a floor tile.
 * A floor tile press can spawn the item chosen in the GUI and start dragging it at once. Pointer
 * up collapses the spawn marker and ends any drag. The last hit and a world pointer position sit
 * in static fields for other code to read.
 */
using UnityEngine;

public class StageController : BaseClass
{
    /// <summary>
    /// Written by pointer down, press-move and second-pointer events; read-only outside through
    /// PointerHit.
    /// </summary>
    static RaycastHit pointerHit;
    static Vector3 pointerPosition;

    public StageMouseController stageMouseController;
    public StageTouchController stageTouchController;
    public FloorController      floorController;
    public CameraController     cameraController;

    private bool _interactive = true;
    /// <summary>
    /// Setting false disables the touch controller and runs OnPointerUp, so any drag in progress is
    /// ended.
    /// </summary>
    public  bool interactive
    {
        get { return _interactive; }
        set {
            _interactive = value;
            stageTouchController.SetEnable(value);

            if (!value)
            {
                OnPointerUp();
            }
        }
    }


    public static RaycastHit PointerHit
    {
        get { return pointerHit; }
    }

    public static Vector3 PointerPosition
    {
        get { return pointerPosition; }
        set { pointerPosition = value; }
    }

    /// <summary>
    /// Re-enables input for each loaded level.
    /// </summary>
    public override void OnLevelLoaded ()
    {
        interactive = true;
    }

    //For controls
    public void EntityInteractiveRotateLeft ()
    {
        // Lasers fired by the user are stopped before an entity is rotated; the right-rotate below
        // does the same.
        LaserCannonManager.instance.StopAllUserLaserCannons();
        EntityInteractiveController.instance.rotateLeft();
    }

    public void EntityInteractiveRotateRight ()
    {
        LaserCannonManager.instance.StopAllUserLaserCannons();
        EntityInteractiveController.instance.rotateRight();
    }

    /// <summary>
    /// Takes the registered mirror from the inventory, makes it the selection, then passes its
    /// GameObject to the floor controller to place. The B and warp variants follow the same steps.
    /// </summary>
    public void SpawnMirrorTypeA ()
    {
        EntityInteractiveController.instance.Selected = InventoryManager.instance.GetRegisteredMirrorA().GetComponent<EntityInteractive>();
        floorController.Spawn(EntityInteractiveController.instance.Selected.gameObject);
    }

    public void SpawnMirrorTypeB ()
    {
        EntityInteractiveController.instance.Selected = InventoryManager.instance.GetRegisteredMirrorB().GetComponent<EntityInteractive>();
        floorController.Spawn(EntityInteractiveController.instance.Selected.gameObject);
    }

    public void SpawnWarpInMovable()
    {
        EntityInteractiveController.instance.Selected = InventoryManager.instance.GetRegisteredWarpInMovable().GetComponent<EntityInteractive>();
        floorController.Spawn(EntityInteractiveController.instance.Selected.gameObject);
    }
    public void SpawnWarpOutMovable()
    {
        EntityInteractiveController.instance.Selected = InventoryManager.instance.GetRegisteredWarpOutMovable().GetComponent<EntityInteractive>();
        floorController.Spawn(EntityInteractiveController.instance.Selected.gameObject);
    }
    
    public void UserTouchedAnEntityInteractiveObject (EntityInteractive entity)
    {
        // Touching an entity cancels pending auto-selection and the spawn choice, gives a short
        // vibration, selects the entity and hides the spawn controls.
        autoSelectFirstSpawnItemOnNextTouch = false;
        GameControlsGUI.instance.guiSpawnControls.selectedSpawnItem = SelectedSpawnItem.NULL;

        Vibration.Vibrate(35);
        GameControlsGUI.instance.MirrorSelected();
        EntityInteractiveController.instance.Selected = entity;

        floorController.UserTouchedOther();
        GameControlsGUI.instance.ControlsSpawnDisable();
    }

    /// <summary>
    /// Set when a floor tile is touched with no spawn item chosen; cleared when an entity is
    /// touched.
    /// </summary>
    bool autoSelectFirstSpawnItemOnNextTouch;

    /// <summary>
    /// Only MIRROR_A and MIRROR_B spawn here; other choices are left as they are. With nothing
    /// chosen, the first available item is selected. Example: a first tile touch with no choice
    /// selects an item, and a second touch spawns it and starts dragging.
    /// </summary>
    public void UserTouchedFloorTile (FloorTile tile)
    {
        
        EntityInteractiveController.instance.DeselectAllEntities();
        GameControlsGUI.instance.AllMirrorsDeselected();
        floorController.UserTouchedFloorTile(tile);
        
        if (GameControlsGUI.instance.guiSpawnControls.selectedSpawnItem == SelectedSpawnItem.NULL)
        {
            autoSelectFirstSpawnItemOnNextTouch = true;
        }
        else
        {
            autoSelectFirstSpawnItemOnNextTouch = false;
        }
        
        switch (GameControlsGUI.instance.guiSpawnControls.selectedSpawnItem)
        {
            case SelectedSpawnItem.MIRROR_A:
                SpawnMirrorTypeA();
                EntityInteractiveController.instance.Selected.GetComponent<EntityInteractiveMovable>().StartDrag();
                GameControlsGUI.instance.guiSpawnControls.selectedSpawnItem = SelectedSpawnItem.NULL;
                break;
                
            case SelectedSpawnItem.MIRROR_B:
                SpawnMirrorTypeB();
                EntityInteractiveController.instance.Selected.GetComponent<EntityInteractiveMovable>().StartDrag();
                GameControlsGUI.instance.guiSpawnControls.selectedSpawnItem = SelectedSpawnItem.NULL;
                break;
                
        }


        if (autoSelectFirstSpawnItemOnNextTouch)
        {
            GameControlsGUI.instance.guiSpawnControls.SelectFirstAvailableSpawnItem();
        }

    }

    /// <summary>
    /// INPUT
    /// 
    /// </summary>
    /// <param name="hit">Hit.</param>
    public void OnPointerDown (RaycastHit hit)
    {
        //Kill shooting lasers control
        LaserCannonManager.instance.StopAllUserLaserCannons();

        //Touched an Entity?
        if (hit.collider.GetComponent<EntityInteractive>())
        {
            Sounds.Instance.Play(Sounds.Instance.SFXEntitySelect);

            UserTouchedAnEntityInteractiveObject(hit.collider.GetComponent<EntityInteractive>());
        }

        //Entity is movable
        if (hit.collider.GetComponent<EntityInteractiveMovable>() &&
            hit.collider.GetComponent<EntityInteractiveMovable>().enabled)
        {
            // One press can both select and start dragging an entity; a movable component that is
            // disabled is not dragged.
            hit.collider.GetComponent<EntityInteractiveMovable>().StartDrag();
        }

        // Floor handling runs after the entity checks whatever they found, with the same three
        // guards as OnPointerPress and OnPointerPressMove.
        switch (hit.collider.tag)
        {
        case "FloorTile":
            if (!hit.transform.gameObject.GetComponent<FloorTile>().interactive)
            {
                // Early returns here also skip storing pointerHit below, so PointerHit keeps the
                // previous hit.
                return;
            }

            if (!floorController.interactive)
            {
                return;
            }

            if(!SurfaceIsClear(hit.transform.gameObject))
            {
                return;
            }

            UserTouchedFloorTile(hit.transform.gameObject.GetComponent<FloorTile>());

            // Spawn controls appear only while the inventory holds at least one item.
            if (InventoryManager.instance.AmountTotal() > 0)
            {
                GameControlsGUI.instance.ControlsSpawnEnable();
            }

            break;
        }

        pointerHit = hit;
    }

    /// <summary>
    /// INPUT
    /// 
    /// </summary>
    public void OnPointerUp ()
    {
        // Runs on every touch end and when input is switched off; with nothing selected it only
        // collapses the marker.
        if (floorController.spawnMarker.IsShowing)
        {
            floorController.spawnMarker.Collapse();
        }

        if (EntityInteractiveController.instance.Selected == null)
        {
            return;
        }

        //Entity is movable
        if (EntityInteractiveController.instance.Selected.GetComponent<EntityInteractiveMovable>())
        {
            EntityInteractiveController.instance.Selected.GetComponent<EntityInteractiveMovable>().StopDrag();
        }
    }

    /// <summary>
    /// INPUT
    /// 
    /// </summary>
    public void OnPointerPress (RaycastHit hit)
    {
        // Moves a showing spawn marker to the pressed tile when the tile is interactive, the floor
        // accepts input and the tile is unobstructed; the hit is not stored.
        switch (hit.collider.tag)
        {
            case "FloorTile":
                if (!hit.transform.gameObject.GetComponent<FloorTile>().interactive)
                {
                    return;
                }

                if (!floorController.interactive)
                {
                    return;
                }

                if(!SurfaceIsClear(hit.transform.gameObject))
                {
                    return;
                }

                if (floorController.spawnMarker.IsShowing)
                {
                    floorController.spawnMarker.SetPos(hit.transform.position);
                }

                break;
        }
    }

    /// <summary>
    /// Same checks as OnPointerPress; the hit is stored only when no guard returns, which includes
    /// any non-floor hit.
    /// </summary>
    public void OnPointerPressMove (RaycastHit hit)
    {
        switch (hit.collider.tag)
        {
            case "FloorTile":
                if (!hit.transform.gameObject.GetComponent<FloorTile>().interactive)
                {
                    return;
                }

                if (!floorController.interactive)
                {
                    return;
                }
                if(!SurfaceIsClear(hit.transform.gameObject))
                {
                    return;
                }

                if (floorController.spawnMarker.IsShowing)
                {
                    floorController.spawnMarker.SetPos(hit.transform.position);
                }

                break;
        }

        pointerHit = hit;
    }

    /// <summary>
    /// INPUT
    /// 
    /// </summary>
    public void OnPointer2Down (RaycastHit hit)
    {
        // The second pointer's hit is stored before the tag check; a floor hit only vibrates.
        pointerHit = hit;

        switch (hit.collider.tag)
        {
            case "FloorTile":
                Vibration.Vibrate(45);
                break;
        }
    }

    /// <summary>
    /// Casts down from 16.5 units above the tile's origin; the tile counts as clear only if the
    /// first collider hit has the FloorTile tag, so an object resting on it or a missed cast gives
    /// false. Example: a tile at y=0 is cast from y=16.5.
    /// </summary>
    public bool SurfaceIsClear (GameObject tile)
    {
        Vector3 top = tile.transform.position;
        top.y += 16.5f;
            
        RaycastHit hit;
        if (Physics.Raycast(top, Vector3.down, out hit))
        {
            Debug.DrawLine(top, hit.point, Color.green);
            if (hit.collider.tag == "FloorTile")
            {
                return true;
            }
        }
        // On a miss hit stays default, so the red line ends at the world origin.
        Debug.DrawLine(top, hit.point, Color.red);
        
        return false;
    }
}
