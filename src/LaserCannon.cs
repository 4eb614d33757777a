/*
 * Player laser cannon that registers itself with LaserCannonManager in Start. On or OnTestShoot
 * spawns a pooled beam at the emitter when none is registered, then recoils the head, lights up
 * and plays a start sound. Off recycles every beam in the list filled by RegisterLaserBeamSpawn,
 * returns the head to its idle bob and asks the manager to recount which cannons are on.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class LaserCannon : MonoBehaviour {

    public GameObject head;

	public LaserBeamSpawn laserBeamSpawn;
	public GameObject emitter;

	public GameObject basePrefab;

    AudioSource audio;
    public AudioClip SFXLaserStart;
    public AudioClip SFXLaserStop;

    public Light pointLight;
    public bool usePointLight;

	List<LaserBeamSpawn> registeredLasers = new List<LaserBeamSpawn>();

    bool isOn;
    public bool IsOn { get { return isOn; } }

    public float lifeTime = 2.0f;
	void Start () {
		LaserCannonManager.instance.RegisterCannon (this);

        // Starts the head 2 units below, where AnimateIn later tweens it up to zero.
        head.transform.localPosition = new Vector3(0, -2, 0);

        GameObject cannonBase = GameObject.Instantiate(this.basePrefab);
        cannonBase.transform.position = transform.position;

        audio = GetComponent<AudioSource>();

        pointLight.enabled = false;
        pointLight.intensity = 0.02f;
	}

    void Update()
    {
        // The space key turns this cannon on directly, bypassing LaserCannonManager's flag and
        // counter.
        if (Input.GetKeyDown("space"))
        {
            this.On();
        }
    }


    public void RegisterLaserBeamSpawn(LaserBeamSpawn laserBeamSpawn)
    {
        registeredLasers.Add(laserBeamSpawn);
    }

    public void Off()
    {
        this.isOn = false;
        foreach (LaserBeamSpawn laserBeamSpawn in registeredLasers)
        {
            // Sets the arc's elapsed time to its full lifetime, then recycles the beam's clone and
            // the beam itself to the pool.
            if (laserBeamSpawn.Arc)
            {
                laserBeamSpawn.Arc.elapsedTime = laserBeamSpawn.RayInfo.arc.lifetime;
            }

          
            laserBeamSpawn.clone.Recycle<ArcReactor_Launcher>();
            laserBeamSpawn.Recycle<LaserBeamSpawn>();
        }
        AnimateIdle();
        registeredLasers.Clear();
        // isOn is already false here, so the manager's recount, which reads IsOn, no longer counts
        // this cannon.
        LaserCannonManager.instance.SendMessage("CannonTurnedOff");

        this.pointLight.enabled = false;

        audio.Stop();
        audio.PlayOneShot(this.SFXLaserStop);
    }

	public void On()
    {
        isOn = true;

        // Fires only when no beam is registered, so repeated calls while a beam exists do nothing
        // beyond setting isOn.
        if (registeredLasers.Count() == 0)
        {
            LaserBeamSpawn laserBeamSpawn = ObjectPool.Spawn<LaserBeamSpawn>(this.laserBeamSpawn);
            laserBeamSpawn.transform.SetParent(this.emitter.transform);
            laserBeamSpawn.transform.position = emitter.transform.position;
            laserBeamSpawn.transform.rotation = this.transform.rotation;
            laserBeamSpawn.CannonReference = this;
            laserBeamSpawn.OverridedLifeTime = this.lifeTime;
            this.AnimateShoot();

            if (usePointLight)
                this.pointLight.enabled = true;

            this.audio.PlayOneShot(SFXLaserStart);

        }
    }

    public void OnTestShoot()
    {
        this.isOn = true;

        if (registeredLasers.Count() == 0)
        {
            LaserBeamSpawn laserBeamSpawn = ObjectPool.Spawn<LaserBeamSpawn>(this.laserBeamSpawn);
            laserBeamSpawn.transform.SetParent(this.emitter.transform);
            laserBeamSpawn.transform.position = emitter.transform.position;
            laserBeamSpawn.transform.rotation = this.transform.rotation;

            laserBeamSpawn.CannonReference = this;
            // Test shots use a fixed 1.2 s beam lifetime instead of lifeTime, which defaults to 2.
            laserBeamSpawn.OverridedLifeTime = 1.2f;

            this.AnimateShoot();

            if (usePointLight)
                this.pointLight.enabled = true;
            this.audio.PlayOneShot(SFXLaserStart);
        }
    }

    void AnimateShoot()
    {
      
        // Cancelling also stops the idle loop. The head then recoils 0.2 back in 0.1 s and returns
        // over 0.2 s.
        LeanTween.cancel(head);

        LeanTween.moveLocal(head, new Vector3(0,0,-0.2f), 0.1f);
        LeanTween.moveLocal(head, new Vector3(0, 0,  0), 0.2f).setEase(LeanTweenType.easeOutQuad).setDelay(0.1f);
    }

	void AnimateIdle(){
		// Bobs down to -0.2 over 3 s and back over 6 s, then restarts itself, giving a 9 s cycle.
		LeanTween.moveLocalY(head, -0.2f, 3.0f).setEase(LeanTweenType.easeInOutSine);
		LeanTween.moveLocalY(head, 0.0f, 6.0f).setEase(LeanTweenType.easeInOutSine).setDelay(3.0f).setOnComplete(AnimateIdle);
		
	}


    public void AnimateIn()
    {
        Sounds.Instance.Play(Sounds.Instance.SFXEntitySpawnFloor, false);
        LeanTween.moveLocal(head, new Vector3(0, 0, 0), 3.0f).setEase(LeanTweenType.easeOutElastic).setOnComplete(AnimateIdle);
    }
}
