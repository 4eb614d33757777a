/*
 * Drives one collectible diamond: it registers with DiamondManager at start, turns a laser hit
 * into a catch with effects and tweens, and drops back to an idle loop when the hit stops. Catch
 * state lives in DiamondManager; this class calls AddCaughtDiamond on a hit and removeLostDiamond
 * on a stop, and LeanTween chains on the mesh are always cancelled before a new chain starts, so
 * chains never overlap.
 */
using UnityEngine;

public class Diamond : EntityBase
{
    public GameObject mesh;
    public GameObject meshGlow;
    public GameObject volumeLight;
    public ParticleSystem RayFXFirstHit;
    public ParticleSystem RayFXIdle;
    public ParticleSystem fxLaserHitPrefab;
    ParticleSystem fxLaserHitInstance;

    void Start()
    {
        // Starts at zero scale, so the diamond stays invisible until AnimateIn pops it up to scale
        // 1.
        mesh.transform.localScale = new Vector3(0,0,0);
        DiamondManager.instance.RegisterDiamond(this);
        RayFXFirstHit.gameObject.SetActive(false);
        volumeLight.SetActive(false);
    }

    public override void LaserHit(ArcReactorHitInfo hit)
    {
        // A diamond on a layer in the launcher's mask only blocks the beam: it spawns an impact
        // effect and returns before any catch logic runs.
        if (Utils.IsInLayerMask(gameObject, hit.launcher.layers))
        {
            fxLaserHitInstance = fxLaserHitPrefab.Spawn(hit.raycastHit.point);
            fxLaserHitInstance.transform.localEulerAngles = hit.raycastHit.collider.transform.eulerAngles;
            // This overwrites the rotation set just above, so only the collider's y angle
            // survives, turned a further 90 degrees about world up.
            fxLaserHitInstance.transform.rotation = Quaternion.AngleAxis(fxLaserHitInstance.transform.localEulerAngles.y + 90, Vector3.up);
            return;
        }

        Vibration.Vibrate(10);
        Sounds.Instance.Play(Sounds.Instance.SFXDiamondCatch);
        
        meshGlow.SetActive(true);
        volumeLight.SetActive(true);

        // The manager may end the level from inside this call when the last diamond is caught.
        DiamondManager.instance.AddCaughtDiamond(this);
        RayFXFirstHit.gameObject.SetActive(true);
        RayFXFirstHit.Play();
        RayFXIdle.Play();

        base.LaserHit(hit);

        // Idle or intro tweens still running on the mesh would fight the pop below.
        LeanTween.cancel(mesh);
        LeanTween.rotateX(mesh, 20, 0.1f);
        // Each settle step is delayed until just after its first step ends (0.1 s, 0.21 s, 0.11
        // s), so the steps run in sequence.
        LeanTween.rotateX(mesh, 0, 2).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
        LeanTween.moveLocalY(mesh, 1.5f, 0.2f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.moveLocalY(mesh, 1.2f, 1.2f).setEase(LeanTweenType.easeOutElastic).setDelay(0.21f);
        LeanTween.scale(mesh, new Vector3(1.2f, 1.2f, 1.2f), 0.1f);
        LeanTween.scale(mesh, new Vector3(1f, 1f, 1f), 1.4f).setEase(LeanTweenType.easeOutElastic).setDelay(0.11f);


        // The light jumps to scale 2 and then springs out to 5 over 1.4 s.
        volumeLight.transform.localScale = Vector3.one * 2;
        LeanTween.moveLocalY(volumeLight, 1.5f, 0.2f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.moveLocalY(volumeLight, 1.2f, 1.2f).setEase(LeanTweenType.easeOutElastic).setDelay(0.21f);
        LeanTween.scale(volumeLight, new Vector3(5f, 5f, 5f), 1.4f).setEase(LeanTweenType.easeOutElastic);


    }

    protected override void LaserHitStop()
    {
        LeanTween.cancel(mesh);
        // Snaps to scale 1 because the cancelled pop may have stopped part way, for example at
        // 1.2.
        mesh.transform.localScale = new Vector3(1, 1, 1);
        meshGlow.SetActive(false);

        LeanTween.cancel(volumeLight);
        // The light shrinks to zero over 0.2 s and is deactivated only once that finishes.
        LeanTween.scale(volumeLight, new Vector3(0, 0, 0), 0.2f).setOnComplete(HideVolumeLight);
        RayFXFirstHit.Stop();
        RayFXIdle.Stop();

        DiamondManager.instance.removeLostDiamond(this);

        base.LaserHitStop();
        IdleAnimation();
    }

    void HideVolumeLight()
    {
        volumeLight.SetActive(false);
    }

    /// <summary>
    /// Loops every 20.02 s: it rises to 1.2 over 4 s, sinks to 1 from 5.01 s, turns to 180 degrees
    /// over 10 s, then to 360 from 10.02 s, and the last tween restarts the loop.
    /// </summary>
    void IdleAnimation()
    {
        RayFXIdle.Play();
        LeanTween.cancel(mesh);
        LeanTween.moveLocalY(mesh, 1.2f, 4).setEase(LeanTweenType.easeOutQuad);
        LeanTween.moveLocalY(mesh, 1f, 5).setEase(LeanTweenType.easeOutQuad).setDelay(5.01f);
        LeanTween.rotateY(mesh, 180, 10).setDelay(0.01f);
        LeanTween.rotateY(mesh, 360, 10).setDelay(10.02f).setOnComplete(IdleAnimation);
    }


    /// <summary>
    /// Called by name through Invoke from DiamondManager.AnimateIn, so renaming it breaks the
    /// staggered intro; it chains into IdleAnimation when done.
    /// </summary>
    public void AnimateIn()
    {
        RayFXIdle.Play();
        LeanTween.cancel(mesh);
        LeanTween.rotateX(mesh, 20, 0.1f);
        LeanTween.rotateX(mesh, 0, 2).setEase(LeanTweenType.easeOutElastic).setDelay(0.1f);
        LeanTween.moveLocalY(mesh, 1.5f, 0.2f).setEase(LeanTweenType.easeOutQuad);
        LeanTween.moveLocalY(mesh, 1.2f, 1.2f).setEase(LeanTweenType.easeOutElastic).setDelay(0.21f);
        LeanTween.scale(mesh, new Vector3(1.2f, 1.2f, 1.2f), 0.4f);
        LeanTween.scale(mesh, new Vector3(1f, 1f, 1f), 1.4f).setEase(LeanTweenType.easeOutElastic).setDelay(0.41f).setOnComplete(IdleAnimation);
    }

}
