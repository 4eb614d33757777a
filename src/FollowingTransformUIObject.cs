using UnityEngine;

/// <summary>
/// A UI object that stands on a UI target, or on the screen point of a world target. Setting one
/// target clears the other.
/// </summary>
public class FollowingTransformUIObject : MonoBehaviour {

    Transform targetTransformUI;
    Transform targetTransformWorld;

    public Transform TargetTransformUI
    {
        get { return targetTransformUI; }
        set { targetTransformUI = value; targetTransformWorld = null; }
    }

    public Transform TargetTransformWorld
    {
        get { return targetTransformWorld; }
        set { targetTransformWorld = value; targetTransformUI = null; }
    }

    void LateUpdate()
    {
        if (targetTransformUI != null)
        {
            transform.position = targetTransformUI.position;
        }
        else if (targetTransformWorld != null)
        {
            transform.position = Camera.main.WorldToScreenPoint(targetTransformWorld.position);
        }
    }
}
