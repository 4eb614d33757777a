/*
 * Holds references and layer masks for mouse input but does nothing per frame; Start switches its
 * whole GameObject off through SetEnable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class StageMouseController : MonoBehaviour
{
    public StageController stageController;

    public LayerMask layerMaskDistanceLine;
    public LayerMask layerMaskFloor;

    void Start ()
    {
        SetEnable(false);
    }

    public void SetEnable (bool value)
    {
        gameObject.SetActive(value);
        this.enabled = value;
    }

	void Update ()
    {
    }



	/// <summary>
	/// Raycasts all event system raycasters at the mouse position and reports whether any UI
	/// element lies beneath it.
	/// </summary>
	bool IsPointerOverUIObject()
	{
		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
		return results.Count > 0;
	}
}
