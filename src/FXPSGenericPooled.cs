using UnityEngine;

public class FXPSGenericPooled : MonoBehaviour {

	private ParticleSystem ps;

	// Use this for initialization
	void Start ()
	{
		ps = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Once the particle system has finished, the object goes back to its pool instead of being
		// destroyed.
		if ( ps && !ps.IsAlive() )
		{
			this.Recycle();
		}
	}

	void onEnable ()
	{
	}
}
