using UnityEngine;

public class EntityInteractive : MonoBehaviour {
	
	/* registered in the instance manager, so one manager can controll the selection of all entities */
	
	public MarkerUserSelected markerUserSelected;
	
	private bool selected;
	
	void Start () {
		
		markerUserSelected = gameObject.GetComponentInChildren<MarkerUserSelected>();
		
		//Register game object in the manager
		EntityInteractiveManager.instance.Register(this);
		// Invalidate uses markerUserSelected, so the lookup has to come first. Without a child
		// MarkerUserSelected this call throws.
		Invalidate();
	}

	void Update () {
	
	}
	
	public bool Selected {
		get { 
			return selected;
		}
		
		// Every set refreshes the marker, even with the same value, which restarts its tween.
		set {
			selected = value;
			Invalidate();
		}
	}
	
	private void Invalidate () {
		if(selected) {
			markerUserSelected.Show(MarkerUserSelected.State.Selected);
		} else {
			markerUserSelected.Show(MarkerUserSelected.State.Hidden);
		}
	
	}
}
