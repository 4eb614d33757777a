/*
 * Snaps X and Z to the nearest multiple of 2 and keeps Y; for example, x 3.2 becomes 4.
 */
using UnityEngine;

public class Floor : MonoBehaviour
{
	/*
	 * Calculate position in grid
	 */
	public Vector3 PositionInGrid( Vector3 position )
	{
		return new Vector3 ( Mathf.Round ( position.x/2f ) * 2, position.y,
										Mathf.Round ( position.z/2f ) * 2 );
	}
}
