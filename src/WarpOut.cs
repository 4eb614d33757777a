/*
 * Warp exit: CreateLaser spawns a pooled copy of an incoming beam at the SpawnLocator object,
 * facing the hit direction with its Y angle snapped to 22.5-degree steps. Each direction is used
 * once until LaserHitStop clears currentOutAngles through Reset. Laser hits show dust particles,
 * and stopping hides them after a one-second turn back to Y 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class WarpOut : EntityBase {
	public ParticleSystem laserdust;
	List<LaserBeamSpawn> registeredLasers = new List<LaserBeamSpawn>();
	public List<Vector3> currentOutAngles = new List<Vector3>();


	void Start () {
		laserdust.gameObject.SetActive(false);
		laserdust.enableEmission = false;
	}

	void UpdateLaserdust(){
		bool foundActiveLaser = false;
		// Loops over a copy so that lasers with no life left can be removed during the loop.
		foreach (var laser in registeredLasers.ToArray()) {
			if(laser.LifeTimeLocal > 0){
				foundActiveLaser = true;
			} else {
				registeredLasers.Remove(laser);
			}
		}
		if(foundActiveLaser){
        	laserdust.gameObject.SetActive(true);
		} else {
        	laserdust.gameObject.SetActive(false);
		}
	}

    public override void LaserHit(ArcReactorHitInfo hit) {
        LeanTween.cancel(gameObject);
        laserdust.enableEmission = true;
        laserdust.gameObject.SetActive(true);
    }
    protected override void LaserHitStop() {
    	laserdust.enableEmission = false;
        Reset();
    	LeanTween.rotateY(this.gameObject, 0, 1.0f).setOnComplete(ResetPFX);
    }

    public LaserBeamSpawn CreateLaser(LaserBeamSpawn laser, Vector3 hitRotation, float elapsedTime){
        // A repeated direction or a cleared level returns null without spawning anything.
        if(!currentOutAngles.Contains(hitRotation) && GameManager.Instance.GameState != GameState.LEVEL_CLEARED){
            currentOutAngles.Add(hitRotation);
        } else {
            return null;
        }

        LaserBeamSpawn laserClone = ObjectPool.Spawn(laser);
        laserClone.transform.position = GameObject.Find("SpawnLocator").transform.position;
        Debug.Log("! "+laserClone.transform.position);
        laserClone.transform.rotation = Quaternion.LookRotation(hitRotation);
        float snappedYRotation = SnapLaserYAngleToNearestValidRotation(laserClone.transform.localEulerAngles.y);
        // Only the snapped Y is kept, so any X and Z tilt from LookRotation is dropped.
        laserClone.transform.localEulerAngles = new Vector3(0,snappedYRotation,0);
        
        laserClone.elapsedTimeInharitage = elapsedTime;
        return laserClone;
    }

    private float SnapLaserYAngleToNearestValidRotation(float input){
        float[] validAngles = new float[] {
            0,22.5f,45,67.5f,90,112.5f,135,157.5f,180,202.5f,225,247.5f,270,292.5f,315,337.5f,360,
        };

        // The nearest angle wins, and because OrderBy is stable a tie takes the earlier entry; for
        // example 30 maps to 22.5, 350 to 360, and 11.25 to 0.
        return validAngles.OrderBy(v => Math.Abs(v - input)).First();
    }


    public void Reset(){
        currentOutAngles.Clear();
    }
    void ResetPFX(){
        laserdust.gameObject.SetActive(false);
        laserdust.enableEmission = true;
    }
    
}
