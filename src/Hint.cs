/*
 * Hint marker that registers itself with HintManager on Start and, when shown, plays a sound,
 * turns on its effect and reports shown.
 */
using UnityEngine;

public class Hint : EntityBase {

	public GameObject hintFX;
	public int index;

	bool _shown;

	public bool shown{
		get{ return _shown;}
	}
	// Use this for initialization
	void Start () {
		hintFX.SetActive(false);
		HintManager.instance.Register(this);
	}

	protected override void Update(){
		base.Update ();
	}

	public void Show(){
		Sounds.Instance.Play(Sounds.Instance.SFXHintReveal, false);
		this.hintFX.SetActive(true);
		_shown = true;
	}

}
