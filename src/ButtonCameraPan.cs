using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Panning is on while this button is held.
/// </summary>
public class ButtonCameraPan : MonoBehaviour {

    public void OnPointerDown(PointerEventData eventData)
    {
        Camera.main.GetComponent<MainCameraPan>().PanEnable();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Camera.main.GetComponent<MainCameraPan>().PanDisable();
    }
}
