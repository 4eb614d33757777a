/*
 * Shows a minimize button in the main menu and while a level is paused, and hides it at start and
 * when play resumes. Pressing it on Android sends the app's task to the background without closing
 * the app. Instance looks up the scene's component once and caches it in a static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ApplicationGUI : BaseClass 
{
	private static ApplicationGUI _instance = null;
	public static ApplicationGUI Instance
	{
		get 
		{
			if ( _instance == null )
			{
				_instance = GameObject.FindObjectOfType ( typeof ( ApplicationGUI ) ) as ApplicationGUI;
			}
			
			return _instance;
		}
	}

	public Button buttonMinimize;
	
    private void Start()
    {
        HideMinimizeButton();
    }

    public override void OnMainMenu()
    {
        ShowMinimizeButton();

        base.OnMainMenu();
    }

    public override void OnLevelUnpaused()
    {
        HideMinimizeButton();

        base.OnLevelLoaded();
    }

    public override void OnLevelPaused()
    {
        ShowMinimizeButton();

        base.OnLevelPaused();
    }

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        switch (eventData.selectedObject.name)
        {
            case "ButtonMinimize":
                // Reaches the current Android activity through the Unity player class and calls
                // moveTaskToBack; passing true lets it work even when this activity is not the
                // root of its task.
                AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call<bool>("moveTaskToBack", true);
                break;
        }
    }


    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        switch (eventData.selectedObject.name)
        {
        }
    }


    public void ShowMinimizeButton()
    {
        buttonMinimize.gameObject.SetActive(true);
    }

    public void HideMinimizeButton()
    {
        buttonMinimize.gameObject.SetActive(false);
    }
}
