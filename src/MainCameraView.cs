using UnityEngine;
using System.Collections;

public class MainCameraView : MonoBehaviour {
    public Transform target2D;        // transform, where camera will be, when the 2d view is on
    public Transform target3D;        // transform, where camera will be when the 3d view is on

    private float transitionDuration = .5f;    // how long should one view change take
    private float _zoom = 1f;
    private bool perspective = true;          // which view is active currently?
    private bool ready = true;

    /// <summary>
    /// Setting zoom scales both target positions used by later transitions.
    /// </summary>
    public float zoom
    {
        get { return _zoom; }
        set { _zoom = value; SetCameraPosition(); }
    }

    public void Awake()
    {
    }

    /// <summary>
    /// Places the camera in the saved view at once, without animation.
    /// </summary>
    void SetCameraPosition()
    {
        if (GameController.Instance.SaveData.settings.cameraView == GameController.CameraView.View2D)
            StartCoroutine(Transition2D(false));
        else
            StartCoroutine(Transition3D(false));
    }

    /// <summary>
    /// Ignored while a transition runs, so no two transition coroutines overlap.
    /// </summary>
    public void Toggle()                    // toggle between the two view modes
    {
        if (!ready)
            return;

        if (perspective)
            PerspectiveTopCamera();
        else
            PerspectiveCamera();
    }

    /// <summary>
    /// The chosen view is saved before the animation starts.
    /// </summary>
    public void PerspectiveCamera()         // 3d view
    {
        GameController.Instance.SaveData.settings.cameraView = GameController.CameraView.View3D;
        GameController.Instance.Save();

        StartCoroutine(Transition3D());
    }

    public void PerspectiveTopCamera()      // 2d view
    {
        GameController.Instance.SaveData.settings.cameraView = GameController.CameraView.View2D;
        GameController.Instance.Save();

        StartCoroutine(Transition2D());
    }

    IEnumerator Transition2D(bool animate = true)
    {
        ready = false;
        float t = 0;

        // Without animation t starts at 1, so a single step snaps to the 2D target.
        if (!animate)
            t = 1;

        // t can overshoot 1 on the last step; Lerp clamps, so the final frame lands exactly on the
        // 2D target.
        while (t <= 1)
        {
            // With a 0.5 duration t gains 2 per second, so the move takes about half a second.
            t += Time.deltaTime * (Time.timeScale / transitionDuration);
            transform.position = Vector3.Lerp(target3D.position*_zoom, target2D.position*_zoom, t);
            transform.rotation = Quaternion.Lerp(target3D.rotation, target2D.rotation, t);   // rotatinmg to ortho-like view

            yield return 0;
        }
        GetComponent<Camera>().orthographicSize = 10.5f;        // change the optimal orthographic size if necessary
        perspective = false;

        ready = true;
    }

    IEnumerator Transition3D(bool animate = true)
    {
        ready = false;
        // Orthographic is switched off first, so the whole move back is drawn in perspective.
        GetComponent<Camera>().orthographic = false;           // turning off orthographic view

        float t = 1;

        if (!animate)
            t = 0;

        // t runs from 1 down past 0; clamping puts the last frame exactly on the 3D target.
        while (t >= 0)
        {
            t -= Time.deltaTime * (Time.timeScale / transitionDuration);
            transform.position = Vector3.Lerp(target3D.position * _zoom, target2D.position * _zoom, t);  // set position and rotation back to 3d view
            transform.rotation = Quaternion.Lerp(target3D.rotation, target2D.rotation, t);
            yield return 0;
        }
        
        GetComponent<Camera>().orthographicSize = 10.5f;
        perspective = true;

        ready = true;
    }
}
