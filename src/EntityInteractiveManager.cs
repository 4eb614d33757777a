/*
 * Lazily found-or-created scene singleton that holds the interactive entities, which register
 * themselves and are handed out as array copies.
 */
using UnityEngine;
using System.Collections.Generic;


public class EntityInteractiveManager : MonoBehaviour {
	
	#region StaticInstance
	
	public EntityInteractive selected;
	/* Should only be one instance of this object in the scene */
	
	public static bool isActive {
		get { return _instance != null; }
	}
	
	private static EntityInteractiveManager _instance ;
	
	public static EntityInteractiveManager instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(EntityInteractiveManager)) as EntityInteractiveManager;
				if(_instance == null) {
					GameObject go = new GameObject("_entityinteractivemanager");
					_instance = go.AddComponent<EntityInteractiveManager>();
				}
			}
			return _instance;
		}
	}
	
	
	private List<EntityInteractive> registered = new List<EntityInteractive>();
	
	/// <summary>
	/// Nothing checks for duplicates, so an entity registered twice is listed twice.
	/// </summary>
	public void Register (EntityInteractive value) {
		registered.Add(value);
	
	}
	
	public EntityInteractive[] Registered {
		get {
			// ToArray returns a copy, so callers can iterate it while selection changes without
			// altering the list.
			return registered.ToArray();
		}
	}
	
	public void TouchToSpawnMirrorTypeA () {
		
	}
	#endregion
}
