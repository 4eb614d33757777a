/*
 * Forwards ArcReactorTouch from this child collider to its parent by message.
 */
using UnityEngine;

public class WarpOutLaserCollider : MonoBehaviour {
	void Start () {}
	void Update () {}

    public virtual void ArcReactorTouch(ArcReactorHitInfo hit){
		gameObject.transform.parent.SendMessage("ArcReactorTouch", hit);
    }
}
