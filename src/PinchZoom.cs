using UnityEngine;

public class PinchZoom : MonoBehaviour
{

    public float perspectiveZoomSpeed = 0.1f;        // The rate of change of the field of view in perspective mode.

    Vector3 defaultPos;
    float defaultFOV;

    // Use this for initialization
    void Start()
    {
        // Starting position and field of view are what pinching in restores.
        defaultPos = GetComponent<Camera>().transform.position;
        defaultFOV = GetComponent<Camera>().fieldOfView;
    }

    // Update is called once per frame
    void Update()
    {
        // If there are two touches on the device...
        if (Input.touchCount == 2)
        {
            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Find the difference in the distances between each frame.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;


            // The 10-pixel dead zone ignores jitter; pinching in beyond it restores the default
            // perspective view.
            if (deltaMagnitudeDiff > 10)
            {
                GetComponent<Camera>().fieldOfView = defaultFOV;
                GetComponent<Camera>().orthographic = false;
                GetComponent<Camera>().transform.position = defaultPos;
            }
            // Spreading beyond 10 pixels switches to orthographic at size 12, with z set to -1.
            if (deltaMagnitudeDiff < -10)
            {
                Vector3 p = GetComponent<Camera>().transform.position; p.z = -1f;
                GetComponent<Camera>().transform.position = p;
                GetComponent<Camera>().orthographic = true;
                GetComponent<Camera>().orthographicSize = 12;
            }
        }
    }
}
