using UnityEngine;

/// <summary>
/// Owns a pooled launcher clone as a child and turns its cannon off when the beam's lifetime runs
/// out.
/// </summary>
public class LaserBeamSpawn : MonoBehaviour {
	
	
	public ArcReactor_Launcher laserLauncherPrefab;
	public ArcReactor_Launcher clone;

	// relative acces to beams for all inheritage
	private ArcReactor_Launcher.RayInfo rayInfo;
	
	
	private bool spawned;

	public float elapsedTimeInharitage; // starts in one spawn method from another, child starts at parent elapsed time

	private float lifeTimeLocal;
	private float overridedLifeTime;  // overriding life time to be infinite in cases
	

	private LaserCannon cannonReference;
	
 	/// <summary>
 	/// Setting also registers this spawn with the cannon. It must be set before the countdown ends,
 	/// because Update calls Off on it.
 	/// </summary>
 	public LaserCannon CannonReference {
		get { return cannonReference; }
		set {
			cannonReference = value;
			cannonReference.RegisterLaserBeamSpawn(this);
		}
	}
	
	private void Awake () {
		GameManager.Instance.OnStateChange += HandleOnStateChange;
		
		// calling here too because when we are reloading the game inflight, the scenes will already be loaded for good, no need to callback wait to be called
		HandleOnStateChange();
	}
	
	public void HandleOnStateChange () {
	
		//look for the game state and invalidate the beams if nessesary
		switch (GameManager.Instance.GameState)
			{
			case GameState.LEVEL:
					break;
			
				
			// After the level is cleared, the beam gets a 9999 s lifetime on both the arc and the
			// local countdown, so it stays on.
			case GameState.LEVEL_CLEARED:
				if(Arc != null) {
					Arc.lifetime = 9999f;
					lifeTimeLocal = Arc.lifetime;
				}
				break;
				
			default:
					
	       		break;
			}
		
	}
	
	private void OnDisable () {

		// The reset makes a reused pooled object fall back to the arc's own lifetime unless it is
		// set again.
		overridedLifeTime = 0;
	}

	/// <summary>
	/// Every enable takes a new clone from the pool and clears spawned, so LateUpdate launches it
	/// again.
	/// </summary>
	private void OnEnable () {
		spawned = false;
		elapsedTimeInharitage = 0;
		
		
		clone = ObjectPool.Spawn(laserLauncherPrefab);
		
		DontDestroyOnLoad (clone);
		
		clone.transform.SetParent(this.transform);
		clone.transform.localPosition = Vector3.zero;
		clone.transform.localRotation = Quaternion.identity;
		

		// this is so every LASER can hit the next user LASER in the chain or get acted upon
		this.tag = "LaserUser";

	}
	
	
	private void Update () {
		
		// The countdown runs only after SpawnMe.
		if(spawned) {
			lifeTimeLocal -= Time.deltaTime;
			if(lifeTimeLocal <= 0) {
				cannonReference.Off();
			}
		}
	}
	
	private void LateUpdate () {
		// Launching waits for LateUpdate so that values set after enable in the same frame, such
		// as OverridedLifeTime, apply before the ray starts.
		if(!spawned) {
			
			SpawnMe();
		}
	}

	public float OverridedLifeTime {
		get { return overridedLifeTime; }
		set { overridedLifeTime = value; }
	}
	
	
	public void SpawnMe ()
	{	
		/* optional spawning methods does not call with the correct timing so calling somewhere else */
		
		spawned = true;
		clone.LaunchRay ();
		
		// Zero means "not set" for both this field and overridedLifeTime, so a real value of 0
		// cannot be forced.
		if(elapsedTimeInharitage != 0) {
			Arc.elapsedTime = elapsedTimeInharitage;
		}
		
		// overriding properties from the arc
		if(overridedLifeTime != 0) {
			Arc.lifetime = overridedLifeTime;
		}
		
		// The countdown starts from the arc's final lifetime, after any override.
		lifeTimeLocal = Arc.lifetime;
		Debug.Log(lifeTimeLocal);
		
	}
	
	/// <summary>
	/// Null until the launcher has rays; only the first ray is exposed.
	/// </summary>
	public ArcReactor_Launcher.RayInfo RayInfo {
		get { 
			if(clone == null) {
				return null;
			}
			
			if(clone.rays.Count == 0) {
				return null;
			}
			
			return clone.rays[0];
		}
	}
	
	public ArcReactor_Arc Arc {
		get { 
			if(clone == null) {
				return null;
			}
			
			if(clone.rays == null || clone.rays.Count == 0) {
				return null;
			}
			
			return clone.rays[0].arc;
		}
	}
	
	public float LifeTimeLocal {
		get {
			return lifeTimeLocal;
		}
	}
}
