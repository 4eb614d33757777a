/*
 * Keeps the screen awake and handles Escape, which the Android back button raises, with one action
 * per press in this order: close the confirm dialog, toggle pause, step the menu back, or send the
 * app to the background.
 */
using UnityEngine;

public class AndroidSettings : MonoBehaviour {
    // Use this for initialization
    void Start () {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
            if(ConfirmDialog.instance.isShowing){
                ConfirmDialog.instance.Back();
                return;
            } 

			if(GameManager.Instance.GameState == GameState.LEVEL){
				GameManager.Instance.GameState = GameState.PAUSED;
                return;
			} else if (GameManager.Instance.GameState == GameState.PAUSED){
				GameManager.Instance.GameState = GameState.LEVEL;
                return;
            } 

            if(GameManager.Instance.GameState == GameState.MAIN_MENU){
                bool transitioned = MenuController.Instance.TransitionToStateBack();

                if(!transitioned){
                    // With no earlier menu state to return to, the activity is moved to the back
                    // instead of being closed.
                    AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"); 
                    activity.Call<bool> ("moveTaskToBack", true);
                }

            }

        }
	}
}
