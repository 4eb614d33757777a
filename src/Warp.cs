/*
 * Carries a laser through a warp: plays the warp sound, finds the object tagged WarpOut and has it
 * spawn a copy of the beam in the hit direction.
 */
using UnityEngine;

public class Warp{
	WarpOut warpOut;
	LaserBeamSpawn laserBeamOut;
	void Start () {

    }

    public void CreateWarp(WarpIn warp, LaserBeamSpawn laser, Vector3 rotation, float elapsedTime){
        Sounds.Instance.Play(Sounds.Instance.SFXWarp);
        GameObject warpOutObject = GameObject.FindGameObjectWithTag("WarpOut");
        warpOut = warpOutObject ? warpOutObject.GetComponent<WarpOut>() : null;

        if(!warpOut){
        	Debug.LogWarning("There's no Warp out. Or prefab isnt spawned by a prefabcontainer?");
        	return;
        }

        laserBeamOut = warpOut.CreateLaser(laser, rotation, elapsedTime);

        // CreateLaser returns null for a direction already in use or a cleared level, so the copy
        // step is skipped.
        if(laserBeamOut){
        	laserBeamOut.CannonReference = laser.CannonReference;
            laserBeamOut.OverridedLifeTime = laser.OverridedLifeTime;
        }
    }
	
	void Update () {
	}


    void Stop(){
    	
    }
}
