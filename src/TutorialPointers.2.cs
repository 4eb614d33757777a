using UnityEngine;

// The singleton script for TutorialPointers 

public class TutorialPointers : BaseClass {

	private static TutorialPointers _instance;
	/// <summary>
	/// Unlike instance, isActive never finds or creates a pointer set.
	/// </summary>
	public static bool isActive { get{ return _instance != null; } }
    public static TutorialPointers instance { 
		get { 

			if (_instance == null) {

				_instance = FindObjectOfType (typeof(TutorialPointers)) as TutorialPointers;

				//If it is still null, create a new instance
				if (_instance == null) {
					// Falls back to the Resources prefab when the scene has none.
					_instance = Instantiate (Resources.Load<TutorialPointers> ("Prefabs/GUI/TutorialPointers/TutorialPointers")) as TutorialPointers;
				}
			}
			return _instance;
		} 
	}

	public TutorialPointer pointerRightSingleTap;
	public TutorialPointerMove pointerRightMoveLeft;
	public Canvas canvas;


	public override void OnLevelUnpaused() {
		canvas.gameObject.SetActive( true );
	}

	public override void OnLevelPaused() {
		// Hiding the canvas hides every pointer while paused. Their tweens are not cancelled.
		canvas.gameObject.SetActive( false );
	}

}
