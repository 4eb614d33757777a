/*
 * Step1 asks HintManager to show the hint for the single mirror set in the inspector, then ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class LSTutorialOneWay : MonoBehaviour {

    public Mirror mirrorToAutoHint;

    public void Step1 ()
    {
        StartCoroutine(BeginCoroutine());
    }


    IEnumerator BeginCoroutine ()
    {

        HintManager.instance.ShowHint(mirrorToAutoHint);

        yield return null;
    }


}
