/*
 * Moves the object endlessly along a 30-second spline through random points near its starting
 * position.
 */
using UnityEngine;

public class Firefly : MonoBehaviour
{
	private Vector3 startPos;
	private Vector3 targetPos;

	public float radius = 2f;

	void Start()
	{
		startPos = transform.position;
		LTSpline spline = new LTSpline( new Vector3[]{startPos, startPos, GetTargetPos(), GetTargetPos(), GetTargetPos(), GetTargetPos(), GetTargetPos(), GetTargetPos(), GetTargetPos(), GetTargetPos(), startPos, GetTargetPos()} );
		LeanTween.moveSpline( gameObject, spline.pts, 30 ).setLoopClamp();
	}

	Vector3 GetTargetPos()
	{
		// Offsets lie within plus or minus radius on X and Z but only 0 to radius on Y, so targets
		// never sit below the start height.
		return startPos + new Vector3 ( Random.Range ( -radius, radius), Random.Range ( 0f, radius ), Random.Range ( -radius, radius ) );
	}
}
