/*
 * Step1 shows every hint through HintManager in a coroutine that finishes after one frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LSTutorialFour : MonoBehaviour {

    public void Step1 ()
    {
        StartCoroutine(BeginCoroutine());
    }


    IEnumerator BeginCoroutine ()
    {

        HintManager.instance.ShowHints();

        yield return null;
    }


}
