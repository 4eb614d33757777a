using UnityEngine;

//Set game mode to editor so we can change rotation of the object on a running play editor mode
[ExecuteInEditMode]
public class EntityEditorRotation : MonoBehaviour {

	[SerializeField] public float rotationY;
	public GameObject target;
	
	void Start () {
		
	}
	
	void Update () {
		if(target != null) {
			// This runs in edit mode as well and overwrites the target's rotation every frame. X
			// and Z are always zero.
			target.transform.rotation = Quaternion.Euler(0,rotationY,0);
		}
	}
}
