using UnityEngine;

/// <summary>
/// Holds the pointer widgets that tutorials show and aim at UI or world targets.
/// </summary>
public class TutorialPointers : MonoBehaviour {

    #region Singleton code

    /// <summary>
    /// Static backing for the instance accessor.
    /// </summary>
    protected static TutorialPointers _instance = null;

    /// <summary>
    /// Singleton access for the tutorial pointers.
    /// </summary>
    public static TutorialPointers instance
    {
        get
        {
            // Returns _instance as is, with no lookup or creation, unlike the other singletons
            // here. It is null until _instance is set.
            return TutorialPointers._instance;
        }
    }

    #endregion


    public GameObject pointerPrefab; 
    public GameObject pointerSign;


    public Pointer pointerRightSingleTap;
	public Pointer pointerRightMoveLeft;
	public Pointer pointerRightMoveRight;
	public Pointer pointerLeftSingleTap;
	public Pointer pointerBothInteract;
}
