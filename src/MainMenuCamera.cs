/*
 * Drives the camera Animator by treating each state name as a bool parameter, clearing the
 * previous one before setting the new one.
 */
using UnityEngine;

public class MainMenuCamera : MonoBehaviour {

	private Animator anim;

	private string currentState = string.Empty;

	public string CurrentState {
		get {
			return currentState;
		}
	}

	void Start () {
		anim = GetComponent<Animator> ();
	}

	void GlitchEffectComplete () {
		gameObject.GetComponent<GlitchEffect> ().enabled = false;
	}

	void CRTEffectComplete () {
		
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void TransitionToState (string state) {
		
		// Empty means no state has been set yet, so there is no earlier bool to clear.
		if (currentState != string.Empty) {
			anim.SetBool (currentState, false);
		}

		// Relies on Start having assigned anim before the first transition.
		currentState = state;
		anim.SetBool (state, true);
	}
}
