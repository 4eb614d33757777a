using UnityEngine;

public class EntityInteractiveMovable : MonoBehaviour {

	/* haandles the drag logic, needs the entityInteractive to hawe the marker component to be able to start the drag function */
	
	
	private MarkerUserSelected markerUserSelected;
	private PositionMarker positionMarker;
	
	private bool draging = false;
	
	public Floor floor;
	public GameObject target;
	
	
	/// <summary>
	/// A child MarkerUserSelected and a child PositionMarker are both required; a missing
	/// PositionMarker throws at Hide.
	/// </summary>
	void Start () {
		markerUserSelected = gameObject.GetComponentInChildren<MarkerUserSelected>();
		positionMarker = gameObject.GetComponentInChildren<PositionMarker>();
		
		positionMarker.Hide();
		
		if(target == null) {
			target = gameObject;
		}
	}
	
	public bool isDraging {
		get { return draging; }
	}
	
	//accessed by spawner objecs on index 1 object
	public void Move (Vector3 position) {
		
	}
	
	void Update () {
		if(draging) {
			if(floor == null) {
				Debug.LogWarning("Entity does not belong to a Floor");
				return;
			}
		
		// Only pointer hits on a child of this floor move the entity, and the new position is
		// snapped by floor.PositionInGrid.
		if(StageController.PointerHit.transform.IsChildOf(floor.transform)) {
			if(transform.position != StageController.PointerHit.transform.position ) {
				transform.position = floor.PositionInGrid(StageController.PointerHit.transform.position);
				Sounds.Instance.Play(Sounds.Instance.SFXEntityMove);
			}
		}
		
		// draw line  while drawging, not pretty
		if(Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved ) {
			DistanceLine.Instance.SetPosition(transform.position, StageController.PointerPosition);
		}
		}
	}
	
	/// <summary>
	/// The guard keeps repeated calls from restarting the expand animation.
	/// </summary>
	public void StartDrag() {
		if(draging == false) {
			markerUserSelected.Show(MarkerUserSelected.State.Expanded);
			positionMarker.Show();
			draging = true;
		}
	}
	
	/// <summary>
	/// This has no guard: it always resets the marker to Selected and clears the line.
	/// </summary>
	public void StopDrag () {
		markerUserSelected.Show(MarkerUserSelected.State.Selected);
		positionMarker.Collapse();
		draging = false;
		
		DistanceLine.Instance.Clear();
	}
}
