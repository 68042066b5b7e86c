/*
 * Lets the player drag this object along the segment from firstPoint to secondPoint. A press that
 * starts inside dragArea arms the drag. While armed, the cursor is projected onto the line and the
 * object eases a quarter of the way there each frame. Past either end it snaps to the nearer
 * endpoint. Pausing or an imminent launch cancels the drag.
 */
using UnityEngine;

public class DragPortal : MonoBehaviour {
	
	public Vector3 firstPoint;
	public Vector3 secondPoint;
	public Collider2D dragArea;

	private bool clickedOnMe;
	private Vector3 currentTouchPoint;
	private Vector3 position;
	
	private Vector3 lineCenter;
	private Transform mTrans;
	
	private float lineLength;
	
	void Awake()
	{
		mTrans = transform;

		lineCenter = (firstPoint + secondPoint) / 2f;
		lineLength = Vector3.Distance(firstPoint, secondPoint);
	}
	
	void Update () 
	{
		if(Input.GetMouseButtonDown(0))
		{
			currentTouchPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			clickedOnMe = dragArea.OverlapPoint(currentTouchPoint);
		}

		if(TimeManager.manager.GamePaused || DragAndLaunch.AboutToLaunch)
		{
			clickedOnMe = false;
		}

		if(clickedOnMe)
		{
			currentTouchPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Projects the touch onto the line through both points. For example, with first (0,0),
			// second (4,0) and touch (1,3): dot((-1,-3),(-4,0)) = 4, divided by 16 gives 0.25, so
			// the position is (0,0) - 0.25*(-4,0) = (1,0).
			position = firstPoint - Vector3.Dot(firstPoint - currentTouchPoint, firstPoint - secondPoint) / Vector3.Dot(firstPoint - secondPoint, firstPoint - secondPoint) * (firstPoint - secondPoint);
			mTrans.position = Vector3.Lerp(mTrans.position, position, 0.25f);

			// The projection is onto an infinite line, so a distance from the centre beyond half
			// the length means the object has passed an end.
			if(Vector3.Distance(mTrans.position, lineCenter) > lineLength / 2f)
			{
				if(Vector3.Distance(mTrans.position, firstPoint) < Vector3.Distance(mTrans.position, secondPoint))
				{
					mTrans.position = firstPoint;
				}
				else
				{
					mTrans.position = secondPoint;
				}
			}
		}

		if(Input.GetMouseButtonUp(0))
		{
			clickedOnMe = false;
		}
	}
}
