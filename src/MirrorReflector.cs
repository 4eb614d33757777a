/*
 * Turns the reflector to a Y angle over 0.3 s, cancelling earlier turns.
 */
using UnityEngine;

public class MirrorReflector : MonoBehaviour {


	public void RotateTo(float value){
		LeanTween.cancel(gameObject);
		LeanTween.rotateY(gameObject, value, 0.3f).setEase(LeanTweenType.easeOutQuad);
		
	}
}
