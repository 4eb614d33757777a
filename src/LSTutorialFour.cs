using UnityEngine;
using UnityEngine.UI;
using TouchScript.Gestures;
using System.Collections;
using System.Collections.Generic;
using TouchScript.Gestures.Simple;

public class LSTutorialFour : MonoBehaviour {

    public void Step1 ()
    {
        // Reached by the "Step1" message. It only opens the hints.
        StartCoroutine(BeginCoroutine());
    }


    IEnumerator BeginCoroutine ()
    {

        HintManager.instance.ShowHints();

        yield return null;
    }


}
