using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base for objects that beams can touch. Subclasses override LaserHit, hitContinued and
/// LaserHitStop, and the hit entry points fire LaserHit once per beam shape point.
/// </summary>
public class EntityBase : MonoBehaviour {
	
	protected bool isHit; 
	protected bool oldIsHit;
	
	/// <summary>
	/// Shape-point instance IDs that have already fired LaserHit. The list below holds the IDs seen
	/// since the last Update and is cleared every frame.
	/// </summary>
	protected List<int> collidingLasersInstanceID = new List<int>();
	private List<int> collidingLasersInstanceIDLive = new List<int>();
	
	protected virtual void Update() {
		// while we are getting hit we call LaserHit(), when the beam leaves we want to be able to detect that
		if(!isHit && oldIsHit) {
			LaserHitStop();
		}
		
		oldIsHit = isHit;
		isHit = false; // this is set to true when we are being hit by a beam!
		
		
		// An ID that got no hit or reflection since the last Update is dropped and ends with
		// LaserHitStop. The live list must be cleared only after this check.
		for(int i = collidingLasersInstanceID.Count - 1; i >= 0; i--) { 
			if(!collidingLasersInstanceIDLive.Contains(collidingLasersInstanceID[i]) ) {
				collidingLasersInstanceID.Remove(collidingLasersInstanceID[i]);
				LaserHitStop();
			}
		}
		
		collidingLasersInstanceIDLive.Clear();
		
	}
	
	//called when the beam has a valid hit
	public virtual void ArcReactorHit (ArcReactorHitInfo hit) {
		Vector3 pointOfRaycast = hit.raycastHit.point;
		
		// loop trough all reactor beams shape points
		int i = 0;
		foreach(Transform shapePoint in hit.rayInfo.shape) {
			i++;
			// Only the shape point lying on the raycast point belongs to this hit.
			if(shapePoint.transform.position == pointOfRaycast) {
				// when we get a hit, the object thats hiting the laser can be overlaped by another hit with another reactor. in that case, LaserHit() should only execute once on old colider on hit. 
				int laserInstanceId = shapePoint.GetInstanceID();
				
				
				// build the live registered array list
				if(collidingLasersInstanceIDLive.IndexOf(laserInstanceId) == -1) {
					collidingLasersInstanceIDLive.Add(laserInstanceId);
				}
				
				// if this is the first instance of this ray id to hit us, run the hit command
				if(collidingLasersInstanceID.IndexOf(laserInstanceId) == -1 ) {
					collidingLasersInstanceID.Add(laserInstanceId);
					LaserHit(hit);
					if(this.transform.parent != null) {
						transform.parent.SendMessageUpwards("LaserHit", hit, SendMessageOptions.DontRequireReceiver);
					}
					// Stops at the first new ID, so one call runs LaserHit at most once.
					// ArcReactorReflection has no such stop.
					break;
				}
			}
		}
	}
	
	public virtual void ArcReactorReflection (ArcReactorHitInfo hit) {
		Vector3 pointOfRaycast = hit.raycastHit.point;
		
		foreach(Transform shapePoint in hit.rayInfo.shape) {
			if(shapePoint.transform.position == pointOfRaycast) {
				
				int laserInstanceId = shapePoint.GetInstanceID();
				
				if(!collidingLasersInstanceIDLive.Contains(laserInstanceId)) {
					collidingLasersInstanceIDLive.Add(laserInstanceId);
				}
				

				if(!collidingLasersInstanceID.Contains(laserInstanceId)) {
					collidingLasersInstanceID.Add(laserInstanceId);
				
					Debug.Log("id reflection" + laserInstanceId);
					LaserHit(hit);
				}
			}
		}
	}
	
	public virtual void ArcReactorTouch(ArcReactorHitInfo hit) {
		hitContinued();
		// LaserHit runs only when neither this frame nor the previous one was touched.
		if(!isHit && !oldIsHit) {
			LaserHit(hit);
		}
		isHit = true;
	}
	
	public virtual void LaserHit (ArcReactorHitInfo hit)
	{
	}
	
	protected virtual void hitContinued ()
	{
	}
	
	protected virtual void LaserHitStop ()
	{
		Debug.Log("laserhitstop");
	}
	

}
