/*
 * Waits frame by frame until the game controller exposes save data, then starts loading the main
 * menu scene once.
 */
using UnityEngine;

public class Initialize : MonoBehaviour
{
    bool checkForSaveData = true;

    void Continue()
    {
		Application.LoadLevelAsync("MainMenu");
    }

    void Update()
    {
        if (this.checkForSaveData == true)
        {
            if (GameController.Instance.SaveData != null)
            {
                this.checkForSaveData = false;

                Continue();
            }
        }
    }
}
