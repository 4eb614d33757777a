/*
 * Singleton holder for the tutorial's shared pointer objects, which the LS tutorial scripts show,
 * hide and retarget. The accessor first looks for an existing instance in the scene. If there is
 * none, it instantiates the TutorialPointers prefab from Resources. The pointer canvas is
 * deactivated while the level is paused and reactivated when it resumes, so pointers never appear
 * over the pause screen.
 */
using UnityEngine;

public class TutorialPointers : BaseClass {

    #region Singleton code

    /// <summary>
    /// Static backing for the instance accessor.
    /// </summary>
    protected static TutorialPointers _instance = null;

    public static bool isActive { get{ return _instance != null; } }

    /// <summary>
    /// Singleton access for the tutorial pointers.
    /// </summary>
    public static TutorialPointers instance
    {
        get
        {
            if (_instance == null) {

                _instance = FindObjectOfType (typeof(TutorialPointers)) as TutorialPointers;

                //If it is still null, create a new instance
                if (_instance == null) {
                    // Resources.Load returns null if the prefab is absent from that path, and
                    // Instantiate then throws.
                    _instance = Instantiate (Resources.Load<TutorialPointers> ("Prefabs/GUI/TutorialPointers/TutorialPointers"));
                }
            }
            return _instance;
        }
    }

    #endregion


    public GameObject pointerPrefab; 
    public GameObject pointerSign;


    public TutorialPointer pointerRightSingleTap;
	/// <summary>
	/// Typed as TutorialPointerMove because callers set its startPos and endPos for the swipe
	/// animation.
	/// </summary>
	public TutorialPointerMove pointerRightMoveLeft;
	public TutorialPointer pointerRightMoveRight;
	public TutorialPointer pointerLeftSingleTap;
	public TutorialPointer pointerBothInteract;
	public Canvas canvas;


	public override void OnLevelUnpaused() {
		canvas.gameObject.SetActive( true );
	}

	public override void OnLevelPaused() {
		canvas.gameObject.SetActive( false );
	}
}
