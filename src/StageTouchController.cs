/*
 * Reads touches each frame, raycasts from the main camera up to 200 units into the floor or
 * distance-line layers, and passes results to StageController as pointer down, up, press-move and
 * second-pointer events. Touch down and move are skipped when over UI. Press-move starts only
 * after the finger travels more than 20 pixels from where it went down. A second finger fires once
 * per two-finger contact, and the touch index used for it alternates between 1 and 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class StageTouchController : MonoBehaviour
{
	Ray             ray;
	RaycastHit      hit;
    public StageController stageController;
    public EntityInteractiveController entityInteractiveController;
    public LayerMask layerMaskDistanceLine;
    public LayerMask layerMaskFloor;

    bool secondTouchEnded;
    bool secondTouchUsed;

    /// <summary>
    /// Index given to GetTouch for the second finger; reset to 1 when no fingers touch and flipped
    /// after each use.
    /// </summary>
    int secondTouchID = 1;

    /// <summary>
    /// Screen position of the last touch down that hit the floor; the drag threshold is measured
    /// from it.
    /// </summary>
    Vector2 pressPosition;

    void Start ()
    {

    }

    public void SetEnable (bool value)
    {
        this.gameObject.SetActive(value);
        this.enabled = value;
    }

    void FlipSecondTouchID ()
    {
        if (secondTouchID == 1)
        {
            secondTouchID = 0;
        }
        else
        {
            secondTouchID = 1;
        }
    }

	void Update ()
    {
        // With one finger or none the second-touch guard clears, so lifting and replacing the
        // second finger fires again.
        if (Input.touchCount == 0)
        {
            secondTouchID = 1;
        }

        if (Input.touchCount <= 1)
        {
            secondTouchUsed = false;
        }

        //Primary touch down
        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            if (!IsPointerOverUIObject())
            {
                ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

                if (Physics.Raycast(ray, out hit, 200, layerMaskFloor))
                {
                    StageController.PointerPosition = hit.point;
                    pressPosition = Input.GetTouch(0).position;
                    stageController.OnPointerDown(hit);
                }
            }
        }
        
        //Drag end | touch end
        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Ended)
        {
            // Sent even over UI or when the touch down missed the floor.
            stageController.OnPointerUp();
        }
        
        //On move (drag)
        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            if (!IsPointerOverUIObject())
            {
                float dist = Vector2.Distance(pressPosition, Input.GetTouch(0).position);

                // Example: down at (100,100), moving to (110,115) is about 18 pixels and is
                // ignored; only distances beyond 20 reach press-move.
                if (dist > 20f)
                {
                    ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

                    if (Physics.Raycast(ray, out hit, 200, layerMaskFloor))
                    {
                        stageController.OnPointerPressMove(hit);
                    }
                }
            }
        }

        //Store point for line while moving
        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
        {
            // Updates the world pointer position on the distance-line layer during every move,
            // even over UI or below the drag threshold.
            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
            
            if (Physics.Raycast(ray, out hit, 200, layerMaskDistanceLine))
            {
                Debug.DrawLine(Camera.main.transform.position, hit.point, Color.cyan);
                StageController.PointerPosition = hit.point;
            }
        }

        //Touch secondary
        if (Input.touchCount == 2 && !secondTouchUsed)
        {
            // Example: the first two-finger contact reads GetTouch(1) and flips the index; if one
            // finger lifts and another lands, GetTouch(0) is read.
            ray = Camera.main.ScreenPointToRay(Input.GetTouch(secondTouchID).position);
                
            if (Physics.Raycast(ray, out hit, 200, layerMaskFloor))
            {
                stageController.OnPointer2Down(hit);
            }

            if (Physics.Raycast(ray, out hit, 200, layerMaskDistanceLine))
            {
                StageController.PointerPosition = hit.point;
            }

            secondTouchUsed = true;
            FlipSecondTouchID();
        }
    }

    /// <summary>
    /// Tests only the first touch, so it needs touchCount of at least 1, which both callers ensure.
    /// </summary>
    bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }
}
