/*
 * Forwards ArcReactorHit from this child collider to its parent by message.
 */
using UnityEngine;

public class WarpInLaserCollider : MonoBehaviour {
	void Start () {}
	void Update () {}

	public void ArcReactorHit(ArcReactorHitInfo hit){
		gameObject.transform.parent.SendMessage("ArcReactorHit", hit);
	}
}
