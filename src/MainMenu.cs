/*
 * On start, loads the level whose uid is queued in GameController's hotload field, then clears the
 * field so it loads only once.
 */
using UnityEngine;

/// <summary>
/// Main menu.
/// </summary>
public class MainMenu : MonoBehaviour {

	public void Start () {
		Debug.Log ("Main!!!");
		if (!string.IsNullOrEmpty(GameController.Instance.hotloadLevelUid)) {
			GameController.Instance.LoadLevel (GameController.Instance.hotloadLevelUid);
			GameController.Instance.hotloadLevelUid = string.Empty;
		}
	}
}
