/*
 * Empty component: its only member, OnEnable, has no body.
 */
using UnityEngine;

public class LevelSelectItemPanelCompleted : MonoBehaviour {

	void OnEnable ()
	{
	}
}
