/*
 * Reacts to a laser hit by spawning a particle effect at the hit point and stops it when the hit
 * ends. The effect's yaw is the hit collider's yaw plus 90 degrees, with pitch and roll dropped.
 */
using UnityEngine;

public class Block : EntityBase
{
    public ParticleSystem fxLaserHitPrefab;
    /// <summary>
    /// Only the most recent spawned effect is kept, so LaserHitStop stops only that one.
    /// </summary>
    private ParticleSystem fxLaserHitInstance;

    public override void LaserHit (ArcReactorHitInfo hit)
    {
        fxLaserHitInstance = fxLaserHitPrefab.Spawn(hit.raycastHit.point);
        fxLaserHitInstance.transform.localEulerAngles = hit.raycastHit.collider.transform.eulerAngles;
        // Line above only supplies the y angle read here; this rotation replaces it. Example:
        // collider yaw 30 gives effect yaw 120.
        fxLaserHitInstance.transform.rotation = Quaternion.AngleAxis(fxLaserHitInstance.transform.localEulerAngles.y+90f, Vector3.up);

        base.LaserHit (hit);
    }

    protected override void LaserHitStop()
    {
        fxLaserHitInstance.Stop();
    }

    void OnParticleCollision(GameObject other)
    {

    }
}
