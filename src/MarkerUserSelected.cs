/*
 * Shows a selection marker as hidden, fading out (expanded) or pulsing (selected), using the
 * renderer and LeanTween.
 */
using UnityEngine;

public class MarkerUserSelected : MonoBehaviour {
	
	void Start () {
	
	}

	void Update () {
	
	}
	
	public enum State { Hidden, Selected, Expanded}
	
	public void Show (State value) {
		
		// This cancels the idle loop, which otherwise keeps rescheduling itself.
		LeanTween.cancel(gameObject);
		
		switch(value) {
		case State.Hidden:
				this.GetComponent<Renderer>().enabled = false;
			
			break;
		
		case State.Expanded:
				this.GetComponent<Renderer>().enabled = true;
				LeanTween.alpha(gameObject,0f,0.4f); 
			break;
		
		case State.Selected:
				this.GetComponent<Renderer>().enabled = true;
				AnimateIdle();
			break;
		}
	}
	
	private void AnimateIdle() {
 		// One cycle fades to 0.2 over 0.6s, then after a 0.6s delay fades to 0.4 and starts again.
 		LeanTween.alpha(gameObject,0.2f,0.6f); 
		LeanTween.scale(gameObject,new Vector3(3.25f,1,3.25f),0.2f); 
		LeanTween.alpha(gameObject,0.4f,0.6f)
			.setEase(LeanTweenType.easeInOutQuad)
			.setDelay(0.6f)
			.setOnComplete(AnimateIdle); 
	}
}
