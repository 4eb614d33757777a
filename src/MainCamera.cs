/*
 * Sets up the main camera for each game state: blur when paused, hidden in the main menu, and
 * otherwise active and moved to any level-edit camera's position. It subscribes to GameManager
 * state changes in Awake, and it also runs a short glitch effect that disables itself when done.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class MainCamera : MonoBehaviour {

    BlurOptimized blur;
    public GameObject mainCameraRoot;

    void Awake()
    {
        // Must be cached before the first HandleOnStateChange, which uses blur.
        blur = GetComponent<BlurOptimized>();
        GameManager.Instance.OnStateChange += HandleOnStateChange;
        HandleOnStateChange();
    }

    void OnEnable()
    {
        HandleOnStateChange();
        // Glitch and CRT effects always start off whenever the camera is enabled.
        GlitchEffectComplete();
        CRTEffectComplete();
    }

    void GlitchEffectComplete()
    {
        gameObject.GetComponent<GlitchEffect>().enabled = false;
    }

    void CRTEffectComplete()
    {
        gameObject.GetComponent<CRT>().enabled = false;
    }

    public void AnimateGlitch()
    {
        GlitchEffect glitch = gameObject.GetComponent<GlitchEffect>();
        glitch.enabled = true;
        // Cancels every tween on this object, including an earlier glitch, so two glitch fades
        // never overlap.
        LeanTween.cancel(gameObject);
        // Intensity fades from 1.5 to 0.5 over 1.8 s, then the effect is disabled.
        LeanTween.value(gameObject, 1.5f, 0.5f, 1.8f).setOnUpdate((float value) => {
            glitch.intensity = value;
        }).setOnComplete(GlitchEffectComplete); 
    }

    public void HandleOnStateChange()
    {
        if (GameManager.Instance.GameState == GameState.PAUSED)
        {
            blur.enabled = true;
            gameObject.GetComponent<GlitchEffect>().enabled = false;
        }
        else
        {
            blur.enabled = false;
        }

        if (GameManager.Instance.GameState == GameState.MAIN_MENU)
        {
            gameObject.SetActive(false);
            // Camera and listener are switched on while the object is hidden, so they are ready
            // when it is shown again.
            GetComponent<Camera>().enabled = true;
            GetComponent<AudioListener>().enabled = true;
        }
        else
        {

            gameObject.SetActive(true);

            LevelEditCamera levelEditCamera = (LevelEditCamera) GameObject.FindObjectOfType(typeof(LevelEditCamera));
            if(levelEditCamera != null)
            {
                // FindObjectOfType returns only active objects, so after the edit camera is
                // deactivated here it is not found again.
                GetComponentInParent<MainCameraTransform>().transform.position = levelEditCamera.transform.position;
                levelEditCamera.gameObject.SetActive(false);
            }
        }
    }

    public void OnDestroy()
    {
        GameManager.Instance.OnStateChange -= HandleOnStateChange;
    }

    public void RecievedTrigger(TriggerInfo info)
    {
        if (info.type == TriggerInfo.Type.void_test)
        {
            Debug.Log("RecievedTrigger");
        }
    }

}
