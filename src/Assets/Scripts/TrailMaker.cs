/*
 * Leaves trail points behind the object at fixed spacing, reusing points returned through
 * StoreOldPoint before instantiating new ones. A dummy position chases the object in steps of
 * beetweenPointsDistance each physics step, placing a point at each step. A fast move therefore
 * spawns several evenly spaced points.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrailMaker : MonoBehaviour 
{
	public GameObject template;
	public float beetweenPointsDistance;
	public float lifeTime;
	public int Count;
	private float currentDistance;

	private Transform mTrans;
	private Transform lastSpawn;
	private TrailPoint lastPoint;

	private List<TrailPoint> deactivatedPoints;
	private Vector3 dummyPos;

	void Start () 
	{
		mTrans = transform;
		dummyPos = mTrans.position;
		deactivatedPoints = new List<TrailPoint>();
		CreatePoint(mTrans.position);
	}

	void FixedUpdate()
	{
		// For example, with spacing 0.5 and a move of 1.2, points land at 0.5 and 1.0, and the
		// remaining 0.2 carries over to the next step.
		while(Vector3.Distance(dummyPos, mTrans.position) > beetweenPointsDistance)
		{
			dummyPos = Vector3.MoveTowards(dummyPos, mTrans.position, beetweenPointsDistance);
			UpdatePointPosition(dummyPos);
		}
	}

	public void StoreOldPoint(TrailPoint point)
	{
		deactivatedPoints.Add(point);
		point.gameObject.SetActive(false);
	}
	
	void UpdatePointPosition(Vector3 position)
	{
		if(deactivatedPoints.Count > 0)
		{
			// Stored points are reused oldest first.
			lastPoint = deactivatedPoints[0];
			deactivatedPoints.RemoveAt(0);

			lastPoint.Initialize(this);
			lastPoint.gameObject.SetActive(true);
			lastPoint.transform.position = position;
		}
		else
		{
			CreatePoint(position);
		}
	}

	void CreatePoint(Vector3 position)
	{
		lastSpawn = ((GameObject)Instantiate(template, position, Quaternion.identity)).transform;
		lastSpawn.parent = SceneControl.manager.transform;
		lastPoint = lastSpawn.GetComponent<TrailPoint>();
		lastPoint.Initialize(this);
	}

	/// <summary>
	/// Snaps the dummy to the current position, so a sudden jump leaves no row of points across the
	/// gap.
	/// </summary>
	public void NewDummyPosition()
	{
		dummyPos = mTrans.position;
	}
}
