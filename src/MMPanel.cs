/*
 * Fades a panel in or out by tweening the alpha of a CanvasGroup that is added on the first
 * fade-in. A fade-out deactivates the object when it finishes. AnimateOut relies on AnimateIn
 * having run first, since only Prepare creates the group.
 */
using UnityEngine;

public class MMPanel : MonoBehaviour {

	private CanvasGroup cg;

	protected virtual void OnEnable () {
	}

	protected virtual void OnDisable () {
	}

	void Prepare () {

		if (cg == null) {
			cg = gameObject.AddComponent<CanvasGroup> ();
		}
	}

	public void AnimateIn(float time = 0.8f) {

		OnAnimateIn ();

		// A zero duration becomes 0.01 seconds so the fade still runs as a tween.
		if (time == 0) {
			time = 0.01f;
		}

		gameObject.SetActive (true);

		Prepare ();

		// Cancelling first keeps a running fade-out from finishing and deactivating the panel just
		// shown.
		LeanTween.cancel (gameObject);
		LeanTween.value (gameObject, 0f, 1f, time)
			.setOnUpdate ((float alpha) => {
				cg.alpha = alpha;
			});
	}

	protected virtual void OnAnimateIn () {

	}

	public void AnimateOut () {

		LeanTween.cancel (gameObject);
		LeanTween.value (gameObject, 1f, 0f, 0.5f)
			.setOnUpdate ((float alpha) => {
				cg.alpha = alpha;
		}).setOnComplete (AnimateOutComplete);
	}

	void AnimateOutComplete () {
		gameObject.SetActive (false);
	}
}
