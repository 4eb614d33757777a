/*
 * Handles pointer-up on the panel by switching on the selected object's name; neither branch
 * performs any action.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AdvancedPanel : MonoBehaviour {

	public Button restorePurchasesButton;

	public void OnPointerUp(PointerEventData eventData) {
		switch (eventData.selectedObject.name) {
		case "RestorePurchasesButton":
			break;
		default:
			break;
		}
	}
}
