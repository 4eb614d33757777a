/*
 * Warp entrance: each laser hit shows dust particles, waits 0.1 s, then creates a Warp that sends
 * the beam on from the WarpOut. When the laser stops, emission ends and the object turns back to Y
 * 0, after which Reset hides the particles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WarpIn : EntityBase {
	public ParticleSystem laserdust;
	List<Warp> warps = new List<Warp>();

	void Start () {
		laserdust.gameObject.SetActive(false);
	}

    public override void ArcReactorHit(ArcReactorHitInfo hit){
    	base.ArcReactorHit(hit);
    }

    public override void LaserHit(ArcReactorHitInfo hit) {
    	StartCoroutine(OnLaserHitCoroutine(hit));
    }

    IEnumerator OnLaserHitCoroutine(ArcReactorHitInfo hit){
        // The direction comes from the ray's last two shape points, so the shape must have at
        // least two.
        Transform pos1 = hit.rayInfo.shape[hit.rayInfo.shape.Length-1];
        Transform pos2 = hit.rayInfo.shape[hit.rayInfo.shape.Length-2];
    	Vector3 dir = (pos1.position - pos2.position).normalized;
        LaserBeamSpawn laserbeam = hit.launcher.gameObject.GetComponentInParent<LaserBeamSpawn>();

        float elapsedTime = hit.rayInfo.arc.elapsedTime;

        // Stops a rotate-back tween left by an earlier LaserHitStop, so its Reset cannot hide the
        // dust after this hit.
        LeanTween.cancel(gameObject);
        if(!laserdust.enableEmission){
        	laserdust.enableEmission = true;
        } 
        laserdust.gameObject.SetActive(true);



        yield return new WaitForSeconds(0.1f);
    	Warp warp = new Warp();
    	warps.Add(warp);
        warp.CreateWarp(this, laserbeam, dir, elapsedTime);

        yield return null;
    }

    protected override void LaserHitStop() {
    	laserdust.enableEmission = false;
    	LeanTween.rotateY(this.gameObject, 0, 1.0f).setOnComplete(Reset);
    }


    public void Reset(){
    	laserdust.gameObject.SetActive(false);
    	laserdust.enableEmission = true;
    }

}
