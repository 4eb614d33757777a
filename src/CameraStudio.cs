/*
 * Switches between camera objects so that one at a time has its Camera and AudioListener enabled,
 * and tracks the current and previous index. Start activates mainCameraIndex. TransitionToCamera
 * runs a coroutine that, after a delay, tweens the active camera object onto the target's position
 * and rotation, then can switch to the target and put the moved object back. Instance finds the
 * scene component on first use and caches it.
 */
using UnityEngine;
using System.Collections;

public class CameraStudio : MonoBehaviour {
    public GameObject[] cameras;
    public int mainCameraIndex = 0;
    protected CameraStudio() {
    } // guarantee this will be always a singleton only - can't use the constructor!

    private static CameraStudio _instance = null;
    private int _prevActiveCameraIndex = 0;
    private int _activeCameraIndex = 0;
    private Coroutine transitionToCameraCoroutine;

    public int prevActiveCameraIndex {
        get { return _prevActiveCameraIndex; }
    }
    
    public int activeCameraIndex {
        get { return _activeCameraIndex; }
    }
    
    public static CameraStudio Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType(typeof(CameraStudio)) as CameraStudio;
            }

            return _instance;
        }
    }

    void Start() {
        // Guards against an empty array or an unset main entry; mainCameraIndex must still lie
        // within the array.
        if (cameras.Length > 0 && cameras[mainCameraIndex] != null) {
            ActivateCamera(mainCameraIndex);
        }
    }

    public void ActivateCamera(int cameraIndex) {
        foreach (GameObject camera in cameras) {
            // A null entry ends the method at once, so the target is not enabled and both indices
            // keep their old values.
            if (camera == null) {
                return;
            }

            // Deactivate all other cameras
            camera.GetComponentInChildren<Camera>().enabled = false;
            // GetComponentInChildren also checks the object itself first, so when the root carries
            // the Camera both lines disable the same component.
            camera.GetComponent<Camera>().enabled = false;
            camera.GetComponentInChildren<AudioListener>().enabled = false;
            camera.GetComponent<AudioListener>().enabled = false;
        }

        // Activate target camera
        cameras[cameraIndex].GetComponentInChildren<Camera>().enabled = true;
        cameras[cameraIndex].GetComponent<Camera>().enabled = true;
        cameras[cameraIndex].GetComponentInChildren<Camera>().GetComponent<AudioListener>().enabled = true;
        cameras[cameraIndex].GetComponent<Camera>().GetComponent<AudioListener>().enabled = true;

        // Example: with active 0, ActivateCamera(2) gives prev 0 and active 2; activating the same
        // index twice makes both equal.
        _prevActiveCameraIndex = _activeCameraIndex;
        _activeCameraIndex = cameraIndex;
    }

    public void TransitionToCamera(int targetCameraIndex, float time = 1, float delay = 0, LeanTweenType posTweenType = LeanTweenType.easeOutSine, LeanTweenType rotTweenType = LeanTweenType.easeOutSine, 
                                   bool activateTargetCamera = true, bool resetCameraPosition = true) {
        this.transitionToCameraCoroutine = StartCoroutine(TransitionToCameraCoroutine(targetCameraIndex, time, delay, posTweenType, rotTweenType, activateTargetCamera, resetCameraPosition));
    }

    private IEnumerator TransitionToCameraCoroutine(int targetCameraIndex, float time, float delay, LeanTweenType posTweenType, LeanTweenType rotTweenType, bool activateTargetCamera, bool resetCameraPosition) {
        yield return new WaitForSeconds(delay);

        // Captured before the tween because ActivateCamera below overwrites activeCameraIndex with
        // the target, and the reset must return the object that actually moved.
        int transitionCameraIndex = activeCameraIndex;
        Vector3 transitionCameraPos = cameras[activeCameraIndex].transform.position;
        Quaternion transitionCameraRotation = cameras[activeCameraIndex].transform.rotation;
        
        LeanTween.move(cameras[activeCameraIndex], cameras[targetCameraIndex].transform.position, time).setEase(posTweenType);
        LeanTween.rotate(cameras[activeCameraIndex], cameras[targetCameraIndex].transform.rotation.eulerAngles, time).setEase(rotTweenType);

        yield return new WaitForSeconds(time);

        if (activateTargetCamera) {
            ActivateCamera(targetCameraIndex);
        }
        if (resetCameraPosition) {
            cameras[transitionCameraIndex].transform.position = transitionCameraPos;
            cameras[transitionCameraIndex].transform.rotation = transitionCameraRotation;
        }

        yield return null;
    }

    public void Reset() {

        if (this.transitionToCameraCoroutine != null) {

            // Only the handle from the latest TransitionToCamera call is kept, so this stops that
            // coroutine alone.
            StopCoroutine(this.transitionToCameraCoroutine);

        }
    }
}
