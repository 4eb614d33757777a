/*
 * Pans the camera on two-finger drags using the second touch, and flings it a little further when
 * that touch lifts after a fast final move.
 */
using UnityEngine;


public class MainCameraPan : MonoBehaviour
{

    Vector2 lastPositionTouch;
    Vector2 deltaMouse;
    Vector3 lastPositionMouse;
    Vector3 deltaTouch;
    float mouseSensitivity = 0.019f;
    float distance;

    bool panEnabled;

    public void PanEnable()
    {
        panEnabled = true;
    }

    public void PanDisable()
    {
        LeanTween.cancel(gameObject);
        panEnabled = false;
    }

    void Update ()
    {
        if(panEnabled == true)
        {
            if (Input.touchCount == 2)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Began)
                {
                    lastPositionTouch = Input.GetTouch(1).position;
                }
            }


            if (Input.touchCount == 2)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    deltaTouch = lastPositionTouch - Input.GetTouch(1).position;
                    // Moves opposite to the finger on local X and Z: a 100 pixel drag to the left
                    // gives a delta of +100 in x, which moves the camera 1.9 units.
                    transform.Translate(deltaTouch.x * mouseSensitivity, 0, deltaTouch.y * mouseSensitivity);

                    // Stores only this frame's step, not the whole drag, so the fling below
                    // depends on the speed of the last move.
                    distance = Vector2.Distance(lastPositionTouch, Input.GetTouch(1).position);
                    lastPositionTouch = Input.GetTouch(1).position;
                }
            }

        }


        // This check sits outside the panEnabled test, so a stored distance can still trigger a
        // fling.
        if (Input.touchCount == 2)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Ended)
            {
                // With a last step of 50 pixels, the fling travels 5 units along the drag
                // direction over 0.5 s.
                if (distance > 20)
                {
                    LeanTween.cancel(gameObject);
                    LeanTween.moveX(gameObject, gameObject.transform.position.x + (deltaTouch.normalized.x * (distance * 0.1f)), 0.5f).setEase(LeanTweenType.easeOutQuad);
                    LeanTween.moveZ(gameObject, gameObject.transform.position.z + (deltaTouch.normalized.y * (distance * 0.1f)), 0.5f).setEase(LeanTweenType.easeOutQuad);
                    distance = 0;
                }
            }
        }

    }
}
