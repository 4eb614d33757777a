/*
 * Shows or hides the intro camera object by game state; it subscribes in Awake and re-applies the
 * state on enable. It hides in MAIN_MENU and turns off its GlitchEffect when PAUSED.
 */
using UnityEngine;

public class IntroCamera : MonoBehaviour {

    public GameObject mainCameraRoot;

    void Awake()
    {
        GameManager.Instance.OnStateChange += HandleOnStateChange;
        // Applied once here so the camera matches the state before any change event arrives.
        HandleOnStateChange();
    }


    void OnEnable()
    {
        HandleOnStateChange();
    }

    public void HandleOnStateChange()
    {
        if (GameManager.Instance.GameState == GameState.PAUSED)
        {
            gameObject.GetComponent<GlitchEffect>().enabled = false;
        }
        else
        {
        }

        if (GameManager.Instance.GameState == GameState.MAIN_MENU)
        {
            gameObject.SetActive(false);
        }
        else
        {

            gameObject.SetActive(true);
        }
    }

    public void OnDestroy()
    {
        // Unsubscribes so the long-lived GameManager stops calling a destroyed object.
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
