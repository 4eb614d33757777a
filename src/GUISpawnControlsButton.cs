/*
 * One spawn-panel button that shows a stock count, swaps between enabled and disabled colour
 * blocks, and marks selection by tinting its label and scaling up. Awake must run before Amount is
 * set, since it finds the label text there. A fresh Select and every Deselect cancel running
 * tweens on the object before scaling.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GUISpawnControlsButton : GUIButton {

	private int amount;
	public bool isSelected{
		get { return selected; }
	}

	private Text textfield;

	private UnityEngine.UI.ColorBlock colorBlockEnabled;
	private UnityEngine.UI.ColorBlock colorBlockDisabled;

	public void Awake(){
		transform.localScale = Vector3.one;
		textfield = GetComponentInChildren<Text>();
		// ColorBlock is a struct, so each field holds its own copy, which Interactive later
		// assigns back to the button.
		colorBlockEnabled = GetComponent<Button>().colors;
		colorBlockEnabled.colorMultiplier = 1.0f;
		colorBlockDisabled = GetComponent<Button>().colors;
		colorBlockDisabled.colorMultiplier = 1.0f;
	}

	public int Amount{
		get { return amount; }
		set { 
			// The old count is compared before it is stored; an equal value triggers neither
			// animation, but the label is always rewritten.
			if (value > amount)
				AnimateIncrease ();
			if (value < amount) {
				AnimateDecrease ();
			}
			amount = value;
			textfield.text = amount.ToString();
		}
	}

	private bool selected;
	public void AnimateIncrease(){
	}
	public void AnimateDecrease(){
	}

	public void Interactive(bool value){
		if(value){
			GetComponent<Button>().interactable = true;
			GetComponent<Button>().colors = colorBlockEnabled;
		} else {
			GetComponent<Button>().interactable = false;
			GetComponent<Button>().colors = colorBlockDisabled;
		}
	}

	public void Select(){
		// Repeat selects are ignored, so the scale tween isn't restarted.
		if(selected)
			return;
		selected = true;
		AnimateSelect();
	}
	public void Deselect(){
		// Not guarded like Select: each call resets the label colour and scales back to 1 over 0.3
		// seconds.
		textfield.color = GetComponent<Button>().colors.normalColor;
		LeanTween.cancel(gameObject);
		LeanTween.scale(gameObject, Vector3.one, 0.3f).setEase(LeanTweenType.easeOutQuad);
		selected = false;
	}

	IEnumerator AnimateSelectedIdle(){
		textfield.color = GetComponent<Button>().colors.highlightedColor;
		transform.localScale = Vector3.one * 1.2f;
		LeanTween.scale(gameObject, Vector3.one, 0.3f);
		yield return new WaitForSeconds(0.3f);
		while(selected){
			LeanTween.scale(gameObject, Vector3.one * 1.1f, 0.4f);
			yield return new WaitForSeconds(0.4f);
			LeanTween.scale(gameObject, Vector3.one, 0.4f);
			yield return new WaitForSeconds(0.4f);
			yield return null;
		}
		yield return null;
	}

	private void AnimateSelect(){
		textfield.color =  GetComponent<Button>().colors.highlightedColor;
		LeanTween.cancel(gameObject);
		LeanTween.scale(gameObject, Vector3.one * 1.1f, 0.3f).setEase(LeanTweenType.easeOutQuad);
	}


}
