/*
 * A hidden tutorial marker that, once shown, loops a pulse: the pointer shrinks to scale 1, fires
 * a ring that fades out while growing, and grows back to 1.4. Show and Hide both call Reset, which
 * cancels the tweens and restores the starting look.
 */
using UnityEngine;

public class TutorialPointer : FollowingTransformUIObject {

	public GameObject pointer;
	public GameObject ring;

	void Awake () {

		gameObject.SetActive( false );

	}

	public void Show() {

		gameObject.SetActive( true );
		Reset();
		Animate();

	}

	void Animate() {

		LeanTween.scale( pointer.gameObject, new Vector3(1f, 1f), 0.5f ).setOnComplete( AnimateRing );
		LeanTween.scale( pointer.gameObject, new Vector3(1.4f, 1.4f), 0.5f ).setDelay( 0.5f );
		// This 0.1s tween holds scale 1.4 after the 1s mark; its completion restarts Animate,
		// giving a cycle of about 1.1s.
		LeanTween.scale( pointer.gameObject, new Vector3(1.4f, 1.4f), 0.1f ).setDelay( 1 ).setOnComplete( Animate );

	}

	void AnimateRing() {

		Color tempColor = ring.GetComponent<UnityEngine.UI.Image>().color;
		tempColor.a = 1f;
		ring.GetComponent<UnityEngine.UI.Image>().color = tempColor;

		ring.gameObject.transform.localScale = new Vector3( 0.4f, 0.4f, 0.4f );
		LeanTween.alpha( ring.GetComponent<RectTransform>(), 0f, 0.8f ).setEase( LeanTweenType.easeInQuad );
		LeanTween.scale( ring.gameObject, new Vector3(5.5f, 5.5f), 0.8f );

	}

	public void Hide() {

		gameObject.SetActive( false );
		Reset();
	}

	void Reset() {

		LeanTween.cancel( pointer.gameObject );
		LeanTween.cancel( ring.gameObject );

		pointer.gameObject.transform.localScale = new Vector3( 1.4f, 1.4f, 1.4f );

		ring.gameObject.transform.localScale = new Vector3( 0.4f, 0.4f, 0.4f );
		Color tempColor = ring.GetComponent<UnityEngine.UI.Image>().color;
		tempColor.a = 0f;
		ring.GetComponent<UnityEngine.UI.Image>().color = tempColor;

	}
}
