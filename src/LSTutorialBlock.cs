/*
 * Keeps the hint button hidden and, when Step1 is called, runs a short timed sequence. After 1 s
 * it shows hints; after 2 s more it points at the mirror A button. It then waits, one frame at a
 * time, until any spawn item is selected, plays the correct-answer chime and hides the pointer. If
 * the mirror button cannot be found, the coroutine ends before the pointer appears.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LSTutorialBlock : MonoBehaviour {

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

    public void Step1 ()
    {
        StartCoroutine(BeginCoroutine());
    }


    IEnumerator BeginCoroutine ()
    {

        yield return new WaitForSeconds(1.0f);

        HintManager.instance.ShowHints();

        yield return new WaitForSeconds(2.0f);


        GameObject target = GameObject.Find("ButtonMirrorTypeA");

        if (target == null)
        {
            yield break;
        }

        TutorialPointers.instance.pointerRightSingleTap.Show();
        TutorialPointers.instance.pointerRightSingleTap.TargetTransformUI = target.transform;

        // Wait for Selected Item
        while (GameControlsGUI.instance.guiSpawnControls.selectedSpawnItem == SelectedSpawnItem.NULL)
        {
            yield return null;
        }

        Sounds.Instance.Play(Sounds.Instance.SFXTutorialChimeCorrect, false);

        TutorialPointers.instance.pointerRightSingleTap.Hide();
        yield return null;
    }


    #region Variables


    GameObject buttonHint;



    #endregion


}
