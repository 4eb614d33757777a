/*
 * Mirror entity that, when hintIndex is 0 or more, places its own copy of the hint prefab at its
 * position. On a laser hit it spawns sparks turned back from the hit collider's facing and plays a
 * sound.
 */
using UnityEngine;


public class Mirror : EntityBase
{
    public int hintIndex;
    public Hint hintPrefab;

    public ParticleSystem FXSparksMirrorHitPrefab;

    int angleIndex;
    float angle;

    bool mouseIsDownOnMirror;


    // Use this for initialization
    void Start()
    {

        if (hintIndex >= 0)
        {
            hintPrefab = Instantiate(hintPrefab);
            hintPrefab.transform.position = this.transform.position;
        }
    }



    public override void LaserHit(ArcReactorHitInfo hit)
    {

        ParticleSystem inst = FXSparksMirrorHitPrefab.Spawn(hit.raycastHit.point);
        inst.transform.localEulerAngles = hit.raycastHit.collider.transform.eulerAngles;
        inst.transform.rotation = Quaternion.AngleAxis(inst.transform.localEulerAngles.y + 180, Vector3.up);
        Sounds.Instance.Play(Sounds.Instance.SFXMirrorHit, false);
    }

}
