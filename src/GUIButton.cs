using UnityEngine;

/// <summary>
/// Base of the game GUI buttons.
/// </summary>
public class GUIButton : MonoBehaviour {
}
