using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Registered under the same menu label as the built-in Graphic Raycaster.
/// </summary>
[AddComponentMenu("Event/Graphic Raycaster")]
public class WorldRaycaster : UnityEngine.UI.GraphicRaycaster
{
    public override int sortOrderPriority
    {
        get
        {
            // We need to return the sorting order here as distance will all be 0 for overlay.
            if (GetComponent<Canvas>().renderMode == RenderMode.ScreenSpaceOverlay || GetComponent<Canvas>().renderMode == RenderMode.ScreenSpaceCamera)
                return GetComponent<Canvas>().sortingOrder;

            // World-space canvases keep the base distance-based ordering.
            return base.sortOrderPriority;
        }
    }
}
