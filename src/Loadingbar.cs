/*
 * Component whose constructor, Start and Update contain no code.
 */
using UnityEngine;

public class Loadingbar : MonoBehaviour {

	public Loadingbar () {}

	private void Start () {
	}

	void Update () {
	}
}
