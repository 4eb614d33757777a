using UnityEngine;
using UnityEngine.UI;
using TouchScript.Gestures;
using System.Collections;
using System.Collections.Generic;
using TouchScript.Gestures.Simple;

public class LSTutorialOneWay : MonoBehaviour {

    public Mirror mirrorToAutoHint;

    public void Step1 ()
    {
        StartCoroutine(BeginCoroutine());
    }


    IEnumerator BeginCoroutine ()
    {

        // Hints only the mirror set in the inspector, not all hints.
        HintManager.instance.ShowHint(mirrorToAutoHint);

        yield return null;
    }


}
