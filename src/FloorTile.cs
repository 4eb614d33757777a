/*
 * Floor tile marker; FloorController highlights and restores only tiles flagged interactive.
 */
using UnityEngine;

public class FloorTile : MonoBehaviour
{
	public bool interactive = true;
}
