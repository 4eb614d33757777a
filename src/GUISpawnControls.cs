/*
 * Keeps a slide-in panel of spawn buttons in step with inventory counts and tracks which mirror
 * type is chosen for placement. Show builds the layout once, enables stocked buttons and slides
 * the panel to posReference; Hide parks it below the screen and disables all buttons. The
 * interactive flag gates selection and shake feedback. Reset makes the next Show rebuild the
 * layout.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GUISpawnControls : MonoBehaviour
{

	/// <summary>
	/// Read by position: 0 is mirror A, 1 mirror B, 2 warp-in and 3 warp-out, so Invalidate needs
	/// at least four entries.
	/// </summary>
	public List<GUISpawnControlsButton> menuItems = new List<GUISpawnControlsButton>();

	public GameObject used;
	public GameObject unused;

	public GameObject posReference;
	private Vector3 startPos;

	private RectTransform RT;

	public Button buttonHint;

	private bool builtForRegisteredInventory = false;

	private bool interactive;

	private SelectedSpawnItem _selectedSpawnItem = SelectedSpawnItem.NULL;
	public SelectedSpawnItem selectedSpawnItem {
		get {
			return _selectedSpawnItem;
		}
		// Ignored while not interactive or when the value is unchanged. DeselectAll clears every
		// button and the backing field first, so going from A to B deselects button 0 before
		// selecting button 1.
		set {
			if (!interactive || _selectedSpawnItem == value)
				return;
			DeselectAll ();
			_selectedSpawnItem = value;
			switch (_selectedSpawnItem) {
			case SelectedSpawnItem.MIRROR_A:
				menuItems[0].Select ();
				FloorController.instance.HighlightFloor(true);
				break;
			case SelectedSpawnItem.MIRROR_B:
				menuItems[1].Select ();
				FloorController.instance.HighlightFloor(true);
				break;
			case SelectedSpawnItem.NULL:
				FloorController.instance.HighlightFloor(false);
				break;
			}
		}
	}

	public void DeselectAll(){
		foreach(GUISpawnControlsButton item in menuItems){
			item.Deselect();
		}
		_selectedSpawnItem = SelectedSpawnItem.NULL;
	}

	void Awake(){

	}

	// Use this for initialization
	void Start (){
		Hide(false);
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void Show(bool animate){
		if(!builtForRegisteredInventory)
			BuildForRegisteredInventory();
		// Enable sets interactive at once, so selection already works during the slide-in.
		Enable();
		if(animate){
			LeanTween.move(gameObject, posReference.transform.position, 0.5f).setEase(LeanTweenType.easeOutQuad).setOnComplete(OnShowComplete);
		}
	}

	public void OnShowComplete(){
		interactive = true;
	}

	public void Hide(bool animate){
		interactive = false;
		if(animate){
			LeanTween.moveY(gameObject, -200, 0.25f);
		}else{
			transform.position = new Vector3(posReference.transform.position.x, -200, 0);
		}
		Disable();
	}

	public void Enable(){
		interactive = true;
		foreach(GUISpawnControlsButton item in menuItems){
			// Buttons with zero stock keep whatever interactive state they had before.
			if(item.Amount > 0)
				item.Interactive(true);
		}
	}

	public void Disable(){
		interactive = false;
		foreach(GUISpawnControlsButton item in menuItems){
			item.Interactive(false);
		}
	}

	/// <summary>
	/// Prefers mirror A; with neither in stock the selection stays unchanged.
	/// </summary>
	public void SelectFirstAvailableSpawnItem(){
		if(menuItems[0].Amount > 0){
			selectedSpawnItem = SelectedSpawnItem.MIRROR_A;
		}else if(menuItems[1].Amount > 0){
			selectedSpawnItem = SelectedSpawnItem.MIRROR_B;
		}
	}

	public void AnimateDisabled(){
		// The flag also blocks re-entry, so repeated taps during the shake don't stack shakes.
		if(!interactive)
			return;
		interactive = false;
		LeanTween.moveLocalX(gameObject, posReference.transform.position.x, 0.5f).setEase(LeanTweenType.easeShake).setOnComplete(OnAnimateDisabledComplete);
		Vibration.Vibrate (100);
	}

	public void OnAnimateDisabledComplete(){
		interactive = true;
	}

	public void Invalidate(){
		menuItems [0].Amount = InventoryManager.instance.AmountMirrorsA ();
		menuItems [1].Amount = InventoryManager.instance.AmountMirrorsB ();
		menuItems [2].Amount = InventoryManager.instance.AmountWarpInMovable ();
		menuItems [3].Amount = InventoryManager.instance.AmountWarpOutMovable ();
		//hide buttons with 0 amount
		foreach(GUISpawnControlsButton item in menuItems){
			if(item.Amount == 0)
				item.gameObject.SetActive(false);
			else
				item.gameObject.SetActive(true);
		}

		// The background hides only with an empty inventory, hints already shown and the panel
		// interactive; any other case shows it.
		if (InventoryManager.instance.AmountTotal() == 0 && HintManager.instance.HintShown && interactive) {
			GetComponent<Image>().enabled = false;
		} else {
			GetComponent<Image>().enabled = true;
		}
	}

	public void BuildForRegisteredInventory(){
		builtForRegisteredInventory = true;
		int i = 0;
		foreach(GUISpawnControlsButton item in menuItems){
			GameObject g = item.GetComponent<Button>().gameObject;
			g.SetActive (false);
			g.transform.SetParent(unused.transform);
			if(item.Amount > 0){
				g.SetActive (true);
				g.transform.SetParent(used.transform);
				i ++;
			}
		}
		// Reparenting through unused and back makes the hint button the last child of used, after
		// the stocked buttons.
		if(buttonHint.isActiveAndEnabled){
			buttonHint.transform.SetParent(unused.transform);
			buttonHint.transform.SetParent(used.transform);
		}
	}

	public void Reset(){
		builtForRegisteredInventory = false;
	}

}
