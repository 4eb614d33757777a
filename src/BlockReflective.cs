using UnityEngine;

/*
 * class BlockReflective 
 * 
 * Block that will deflect lasers into another direction
 * 
 */


// ----------------------------------
// Mirror deflects the laser to another direction.

public class BlockReflective : EntityBase
{
    public ParticleSystem FXSparksMirrorHitPrefab;


    /*
     * Executed when a laserhit is detected by the laser
     */
    override public void LaserHit( ArcReactorHitInfo hit )
    {
        // Spawn is a pool extension; each spark effect is taken from the pool at the hit point
        // rather than instantiated fresh.
        ParticleSystem _fxClone = FXSparksMirrorHitPrefab.Spawn ( hit.raycastHit.point );
        _fxClone.transform.localEulerAngles = hit.raycastHit.collider.transform.eulerAngles;
        // The effect is turned to face back along the mirror's yaw plus 180 degrees; only the Y
        // angle survives, so tilt on the mirror is dropped.
        _fxClone.transform.rotation = Quaternion.AngleAxis( _fxClone.transform.localEulerAngles.y + 180f, Vector3.up );
        
        Sounds.Instance.Play ( Sounds.Instance.SFXMirrorHit, false );
    }
}
