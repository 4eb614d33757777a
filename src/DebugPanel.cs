/*
 * Debug-only panel that rewrites saved level progress. One button marks every stage and level as
 * completed and unlocked, and the other clears all progress. Both persist the result through
 * GameController.Instance.Save.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class DebugPanel : MonoBehaviour {

	private string language;

	public Button lockAllLevelsButton;
	public Button unlockAllLevelsButton;

	private void Awake() {
		
	}


	#region events

	/// <summary>
	/// This runs on each enable, so in a non-debug build the panel turns itself off as soon as
	/// anything activates it.
	/// </summary>
	private void OnEnable() {
        if (!Debug.isDebugBuild) {
            gameObject.SetActive(false);
        }
	}

	public void OnPointerDown(PointerEventData eventData) {
	}

	public void OnPointerUp(PointerEventData eventData) {
		switch (eventData.selectedObject.name) {
			case "UnlockAllLevelsButton":
				// Progress is wiped first so the loops below rebuild it from LevelData alone. The
				// wipe saves once, and the save after the loops writes the rebuilt lists.
				ClearAllLevelData();

                foreach (StageXD stageXD in LevelData.levels.StageXD) {
                    GameController.Instance.SaveData.completedStages.Add(stageXD.Uid);
                    foreach (LevelXD levelXD in stageXD.LevelXD) {
                        GameController.Instance.SaveData.completedLevels.Add(levelXD.Uid);

                        GameController.Instance.SaveData.unlockedLevels.Add(levelXD.Uid);
                    }
                }

				GameController.Instance.Save();
				break;
			case "LockAllLevelsButton":
				ClearAllLevelData();
				break;
			default:
				break;
		}
	}
	#endregion

	private void ClearAllLevelData() {
        GameController.Instance.SaveData.completedStages.Clear();
        GameController.Instance.SaveData.completedLevels.Clear();

        GameController.Instance.SaveData.unlockedLevels.Clear();

        GameController.Instance.Save();
	}
}
