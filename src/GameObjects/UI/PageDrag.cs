/*
 * Scrolls the level grid vertically with snapping and turns short taps into level loads. OnPress
 * and OnDrag come forwarded from OnDragPasser. A press locks the list and targets the snap point
 * nearest the base point, and while the list is unlocked Update eases it toward that target. Drags
 * keep only y and stop past the outer snap points. In Update, a mouse release that counts as a tap
 * raycasts from the UI camera and loads the SingleLevel it hits.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageDrag : MonoBehaviour {

	public Transform baseSnapPoint;

	public List<Transform> snapPoints;
	
	private Transform mTrans;
	private Transform closestPoint;
	private Transform min;
	private Transform max;

	private Vector3 position;
	private Vector3 targetPos;
	private Vector3 global;

	private bool locked;
	private Camera ui;
	private Ray ray;
	RaycastHit hit;

	private Vector3 mouseStart;
	private Vector3 mouseDelta;

	private SingleLevel level;

	void Start () {
		this.mTrans = transform; 
		// The list is replaced here, so snap points must be added after Start or they are lost.
		this.snapPoints = new List<Transform>();
        ui = UIManager.manager.uiCamera;
	}
	
	public void OnPress(bool press){
		this.locked = press;
		ClosestPointToBasePoint();
		// The target shifts the list by the parent-space offset between the base point and the
		// closest snap point, which lines that snap point up with the base. The release recomputes
		// it with locked false, so Update then eases toward it.
		this.targetPos = this.mTrans.localPosition + baseSnapPoint.localPosition - mTrans.parent.InverseTransformPoint(closestPoint.position);
	}
	
	public void OnDrag(Vector2 delta){
		// Horizontal drag motion is discarded.
		delta.x = 0;
		delta = CheckDragDelta (delta);
		this.mTrans.localPosition = this.mTrans.localPosition + (Vector3)delta;
	}

	private Vector2 CheckDragDelta(Vector2 delta){
		if (min == null || max == null) {
			SetMinMax ();
		}
		// Upward drags stop once the base point, in this object's space, lies below the lowest
		// snap point, and downward drags stop once it lies above the highest. The list can
		// therefore pass an end by at most one drag step.
		if (min.localPosition.y > transform.InverseTransformPoint (this.baseSnapPoint.position).y && delta.y > 0) {
			delta.y = 0;
		}

		if (max.localPosition.y < transform.InverseTransformPoint (this.baseSnapPoint.position).y && delta.y < 0) {
			delta.y = 0;
		}

		return delta;
	}

	public void SetMinMax() {
		// Needs at least one snap point; on an empty list snapPoints[0] throws.
		min = max = snapPoints[0];

		for (int j = 1; j < snapPoints.Count; j++) {
			if( snapPoints[j].localPosition.y > max.localPosition.y ) {
				max = snapPoints[j];        
			}
			
			if( snapPoints[j].localPosition.y < min.localPosition.y ) {
				min = snapPoints[j];      
			}
		}

	}

	public void AutoArrange(int line ) {
		// Applies the same alignment as the press target, but at once; x is forced to 0, and line
		// indexes snapPoints, which starts at row 1.
		mTrans.localPosition = mTrans.localPosition + baseSnapPoint.localPosition - mTrans.parent.InverseTransformPoint(snapPoints[line].position);
		mTrans.localPosition = new Vector3(0f, mTrans.localPosition.y);
	}

	private void Update() {
 
		// A release counts as a tap when the pointer moved less than 2.5% of the screen height
		// since the press, for example under 27 pixels on a 1080-pixel screen. The hit collider's
		// parent must also carry a SingleLevel.
		if (Input.GetMouseButtonUp (0) && this.NotDrag() ) {

            global = ui.ScreenToWorldPoint(Input.mousePosition);
            global.z = 0;
            ray = new Ray(ui.transform.position, (global - ui.transform.position));
			
			if (Physics.Raycast(ray,out hit)) {
				level = hit.collider.transform.parent.GetComponent<SingleLevel>();
				if( level != null ) {
					level.LoadLevel();
				}
			}
		}

		if (Input.GetMouseButtonDown (0)) {
			mouseStart = Input.mousePosition;
		}
		
		// There is nothing to ease toward until the first press picks a closest point.
		if( !closestPoint ){
			return ;
		}
		
		if(!locked){
			// The list moves 15% of the remaining gap each frame, and its x is kept.
			position = Vector3.Lerp(this.mTrans.localPosition, targetPos, 0.15f);
			position.x =  this.mTrans.localPosition.x;
			this.mTrans.localPosition = position;
		}
	}

	private void ClosestPointToBasePoint(){
		this.closestPoint = this.snapPoints[0];

		for (int j = 1; j < snapPoints.Count; j++) {
			if( Vector3.Distance(snapPoints[j].position, this.baseSnapPoint.position ) < Vector3.Distance(this.closestPoint.position, this.baseSnapPoint.position ) ) {
				this.closestPoint = snapPoints[j];         
			}
		}
	}

	/// <summary>
	/// The collider is kept on only while this component is enabled.
	/// </summary>
	private void OnEnable () {
		this.collider.enabled = true;
	}
	
	private void OnDisable () {
		this.collider.enabled = false;
	}

	private bool NotDrag() {
		float dragDistance = (mouseStart - Input.mousePosition).magnitude;
		return dragDistance < Screen.height* 0.025f;
	}
}
