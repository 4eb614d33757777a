/*
 * Keeps one scene-wide selection of interactive entities, with the controller itself found or
 * created lazily through a static accessor. Setting Selected first clears every entity registered
 * with EntityInteractiveManager, then marks the new one and shows or hides the rotation controls,
 * depending on whether it has an enabled EntityInteractiveRotatable. Rotating stops all user laser
 * cannons before turning the selected entity.
 */
using UnityEngine;

public class EntityInteractiveController : MonoBehaviour {
	
	#region StaticInstance
	
	/* Should only be one instance of this object in the scene */
	private EntityInteractive selected;
	
	
	public static bool isActive {
		get { return _instance != null; }
	}
	
	private static EntityInteractiveController _instance ;
	
	public static EntityInteractiveController instance {
		get {
			// The first access searches the scene, and if none is found a new GameObject carrying
			// this component is created.
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(EntityInteractiveController)) as EntityInteractiveController;
				if(_instance == null) {
					GameObject go = new GameObject("_entityinteractivecontroller");
					_instance = go.AddComponent<EntityInteractiveController>();
				}
			}
			return _instance;
		}
	}
	#endregion
	
	public EntityInteractive Selected {
		get { return selected; }
		set { 
			DeselectAllEntities();
			selected = value; 
			// value must not be null, because it is dereferenced right after the deselection.
			value.Selected = true;
			
			if(value.GetComponent<EntityInteractiveRotatable>() && value.GetComponent<EntityInteractiveRotatable>().enabled) {
				GameControlsGUI.instance.ShowControlsRotation();
			} else {
				GameControlsGUI.instance.HideControlsRotation();
			}
		}
		
	}
	
	public void DeselectAllEntities() {
		foreach(EntityInteractive entity in EntityInteractiveManager.instance.Registered) {
			entity.Selected = false;
		}
		selected = null;
	}
	
	public void rotateLeft() {
		if(selected) {
			LaserCannonManager.instance.StopAllUserLaserCannons();
			// The selected entity is expected to have an EntityInteractiveRotatable component.
			selected.GetComponent<EntityInteractiveRotatable>().rotateLeft();
		}
	}
	
	public void rotateRight() {
		if(selected) {
			LaserCannonManager.instance.StopAllUserLaserCannons();
			selected.GetComponent<EntityInteractiveRotatable>().rotateRight();
		}
	}
}
