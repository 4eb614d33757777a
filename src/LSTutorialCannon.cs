/*
 * Hides the hint button as soon as it exists and calls HintManager.ShowHints 3 seconds after
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LSTutorialCannon : MonoBehaviour {

    void Start () {
        HintManager.instance.Invoke("ShowHints", 3.0f);

    }

    void Update () {

        if (buttonHint == null)
        {
            buttonHint = GameObject.Find("ButtonHint");
            if (buttonHint)
            {
                buttonHint.gameObject.SetActive(false);
            }
        }
    }

    
    #region Variables


    GameObject buttonHint;



    #endregion


}
