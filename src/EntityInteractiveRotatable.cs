using UnityEngine;

public class EntityInteractiveRotatable : MonoBehaviour {

	/// <summary>
	/// Array order sets the turn order, and turns wrap at both ends. With {0,90,180,270}, turning
	/// right from 270 gives 0.
	/// </summary>
	public float[] angles;		// all angles alloewd to rotate
	
	public GameObject targetToRotate;
	
	private int angleIndex = 0;	// angle index
	private float angle;		// specific angle from that index
	
	public AudioClip SFXRotate;
	
	void Start () {
		angle = targetToRotate.transform.eulerAngles.y;
		getAngleIndex();
	}

	void Update () {
		
	}

	
	/// <summary>
	/// If no entry matches, angleIndex stays 0; if several match, the last one wins.
	/// </summary>
	void getAngleIndex() {
		for(int i = 0; i < angles.Length; i++) {
			if(angle == angles[i]) {
				angleIndex = i;
			}
		}
	}
	
	public void rotateLeft() {
		if(angleIndex > 0) {
			angleIndex--;
		} else {
			angleIndex = angles.Length -1;
		}
		UpdateReflector();
	}
	
	public void rotateRight() {
		if(angleIndex < angles.Length -1) {
			angleIndex++;
		} else {
			angleIndex = 0;
		}	
		UpdateReflector();
	}
	
	private void UpdateReflector () {
		Sounds.Instance.Play(Sounds.Instance.SFXEnitityRotate);
		
		//this sends a message to the targetToRotate, there  we can implement the Rotate()
		targetToRotate.SendMessage("RotateTo",angles[angleIndex]);
	}
	
	public float Angle() {
		return angles[angleIndex];
	}
}
