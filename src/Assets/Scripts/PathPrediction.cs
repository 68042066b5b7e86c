/*
 * Simulates a launched body's trajectory ahead of time and draws it as line segments. PredictPath
 * steps position and velocity using the black hole force with gravity, then checks a circle at
 * each new point for overlapping colliders. Each overlap is dispatched by tag to a handler that
 * bounces off walls and ground, jumps through portals, stops at spikes or cancels gravity. The
 * handlers share velocity, secondPoint, overlapObj and the distance counters as fields. Stepping
 * stops when the distance travelled reaches a cap scaled by launch strength, and DrawLines splits
 * the points at jumps into separately tapered renderers. Start must run before PredictPath.
 */
using UnityEngine;
using System.Collections.Generic;

public class PathPrediction : MonoBehaviour 
{
	public static PathPrediction manager;

	/// <summary>
	/// Handlers receive the previous point, the index of the collider in overlapObj, and the drag
	/// amount.
	/// </summary>
	delegate void EncounterEvent(Vector3 point, int index, float fDrag);

	private List<Vector3> allPoints;
	public float maxDistance;

	private float currentDistance;
	private LineRenderer[] rendererList;
	public float maxWidth;
	public float minWidth;
	private float allowedMaxDistance;
	private float currentWidth;
	private float nextWidth;

	private float angle;
	private float maxValue;

	[Range (0.05f, 1f)]
	public float velocityStep;
	
	
	private Collider2D[] overlapObj;
	
	private Vector3 velocity;
	private Vector3 secondPoint;
	public float portalTriggerDistance = 2.325f;
	public float velocityScale = 2.222f;

	private Vector3 normal;
	private Vector3 lastNormal;
	private const float wallDumpDistance = .75f;
	private Vector3 newVelocity;
	
	public GameObject lineRenderer;

	private int lines;
	private int pointsCount;
	private int current;
	private int wallHit;

	/// <summary>
	/// Holds the colliders already bounced off during the current PredictPath call; it is cleared
	/// at the start of each call.
	/// </summary>
	private List<Collider2D> wallsHitThisFrame;

	/// <summary>
	/// Keyed by tag; colliders whose tag has no entry are ignored.
	/// </summary>
	private Dictionary<string, EncounterEvent> mappedFunctions;

	private bool portalTrigger;
	private Collider2D portal;
	private Portal portalRef;
	private float radius;

	void Start () 
	{
		manager = this;
		allPoints = new List<Vector3>();
		rendererList = new LineRenderer[20];
		overlapObj = new Collider2D[10];
		wallsHitThisFrame = new List<Collider2D>();

		mappedFunctions = new Dictionary<string, EncounterEvent>();
		mappedFunctions.Add(Tags.GroundCollision, CaseWall);
		mappedFunctions.Add(Tags.WallCollision, CaseWall);
		mappedFunctions.Add(Tags.Portal, CasePortal);
		mappedFunctions.Add(Tags.Spike, CaseSpike);
		mappedFunctions.Add(Tags.ZeroGravityZone, CaseZeroGravity);
	}
	
	public void PredictPath(Vector3 from, float mass, Vector2 initialVelocity, Vector2 maxVelocity, float dragAmount, float collisionRadius)
	{
		collisionRadius *= .925f;
		radius = collisionRadius;
		wallsHitThisFrame.Clear();
		// The path budget scales with launch strength. For example, initial magnitude 5, max 10
		// and maxDistance 20 give 10 units of path.
		allowedMaxDistance = (initialVelocity.magnitude / maxVelocity.magnitude) * maxDistance;
		allPoints.Clear();
		for(int i = 0; i < overlapObj.Length; i++)
		{
			overlapObj[i] = null;
		}
		currentDistance = 0;
		allPoints.Add(from);
		velocity = initialVelocity * velocityScale;
		pointsCount = 1;
		secondPoint = from;
		while(currentDistance < allowedMaxDistance)
		{
			wallHit = -1;
			// Both the force added and the distance moved are multiplied by velocityStep, so it
			// acts as the fraction of a physics step that each sample covers.
			velocity += (Vector3)BlackHoleManager.manager.GetForceAtPointWithGravity(from, 1f) * velocityStep;
			
			secondPoint = from + (velocity * Time.fixedDeltaTime * velocityStep);
			currentDistance += Vector2.Distance(from, secondPoint);

			ClearOverlapArray();
			// The buffer holds at most 10 colliders and is cleared first, so entries from the
			// previous sample are not dispatched again.
			Physics2D.OverlapCircleNonAlloc(secondPoint, collisionRadius, overlapObj);
			for(int i = 0; i < overlapObj.Length; i++)
			{
				if(overlapObj[i] != null && mappedFunctions.ContainsKey(overlapObj[i].tag))
				{
					// Handlers may move secondPoint, change velocity, or null later entries
					// (CasePortal does), so entries are re-read in order as the loop goes.
					mappedFunctions[overlapObj[i].tag].Invoke(from, i, dragAmount);
				}
			}

			AddPoint(secondPoint);
			from = secondPoint;
			// portal holds the exit portal's collider after a teleport; once the path moves beyond
			// that portal's MaxDistance it is forgotten so it can trigger again.
			if(portal)
			{
				if(portalRef == null)
					portalRef = portal.GetComponent<Portal>();

				if(Vector3.Distance(from, portal.transform.position) > portalRef.MaxDistance)
				{
					portalTrigger = false;
					portal = null;
					portalRef = null;
				}
			}
		}

		portalTrigger = false;
		DrawLines();
	}

	private void AddPoint(Vector3 point)
	{
		pointsCount++;
		allPoints.Add(point);
	}

	/// <summary>
	/// On the first contact with a collider in this prediction, takes the normal from a linecast
	/// toward the collider and records the point. Ground may reduce speed and reflect; walls always
	/// reflect. secondPoint then advances one sample with the new velocity. A repeated contact
	/// instead pulls currentDistance 75% of the way to the cap, for example from 4 toward 10 to
	/// 8.5, so the prediction ends soon after.
	/// </summary>
	void CaseWall(Vector3 point, int index, float dragAmount)
	{
		if(!wallsHitThisFrame.Contains(overlapObj[index]))
		{
			normal = PhysicsNormal.GetNormal(secondPoint, overlapObj[index].transform);
			AddPoint(secondPoint);
			if(overlapObj[index].CompareTag(Tags.GroundCollision))
			{
				angle = Vector3.Angle(velocity, Vector3.right);
				newVelocity = velocity;
				if(BoundsTools.PointIsStrictlyAboveBoxCollider(overlapObj[index], secondPoint) && velocity.y < 0)
				{
					// The angle is folded to its angle from horizontal, and 90 minus that is the
					// angle from vertical. For example, 120° folds to 60°, giving 30°, which
					// passes to GetDumpingValue.
					newVelocity *= GetDumpingValue(90f - (angle > 90 ? 180 - angle : angle));
				}
				// wallHit is reset to -1 each sample, so the first ground collider in a sample may
				// always reflect; later ones only do so when their normal differs from the last
				// one.
				if(wallHit <= -1 || normal.x != lastNormal.x || normal.y != lastNormal.y)
				{
					// The velocity is reflected only when the contact point, found along the
					// normal's axis, lies farther than the collision radius. Otherwise it keeps
					// the damped velocity unreflected.
					if(Vector3.Distance(secondPoint, PhysicsNormal.GetContactPointBasedOnNormal(secondPoint, overlapObj[index].transform, normal)) > radius)
					{
						velocity = Vector3.Reflect(newVelocity, normal) * (1 - dragAmount);
					}
					else
					{
						velocity = newVelocity * (1 - dragAmount);
					}
				}
				lastNormal = normal;
				wallHit = index;
			}
			else
			{
				velocity = Vector3.Reflect(velocity, normal) * (1 - dragAmount);
			}

			secondPoint += (velocity * Time.fixedDeltaTime * velocityStep);
			wallsHitThisFrame.Add(overlapObj[index]);
		}
		else
		{
			currentDistance = Mathf.Lerp(currentDistance, allowedMaxDistance, wallDumpDistance);
			secondPoint += (velocity * Time.fixedDeltaTime * velocityStep);
		}
	}

	/// <summary>
	/// Records the entry point, teleports and adjusts velocity through the Portal, then records the
	/// exit point. The gap between the two points makes DrawLines start a new segment. Only
	/// secondPoint carries the exit onward; the from parameter is local.
	/// </summary>
	void CheckPortalPoints(Vector3 from, int index)
	{
		AddPoint(from);
		from = overlapObj[index].GetComponent<Portal>().GetTeleportPoint(from, velocity);
		velocity = overlapObj[index].GetComponent<Portal>().AdjustVelocity(secondPoint, velocity);
		secondPoint = from;
		AddPoint(from);
	}

	void CasePortal(Vector3 point, int index, float fDrag)
	{
		// Teleports only when within portalTriggerDistance of the portal's centre and the portal
		// reports Ready. Wall and ground entries from this index on are then nulled so they are
		// not handled after the jump.
		if(Vector3.Distance(secondPoint, overlapObj[index].transform.position) <= portalTriggerDistance && overlapObj[index].GetComponent<Portal>().Ready)
		{
			for(int i = index; i < overlapObj.Length; i++)
			{
				if(overlapObj[i] != null)
				{
					if(overlapObj[i].CompareTag(Tags.WallCollision)
						|| overlapObj[i].CompareTag(Tags.GroundCollision))
					{
						overlapObj[i] = null;
					}
				}
			}
			// With portal null this checks for any portal in the overlap; otherwise it drops the
			// flag once the remembered exit portal is no longer overlapped.
			if(!ArrayContainsPortal(portal))
				portalTrigger = false;

			// While portalTrigger is set, overlapping the remembered exit portal is ignored, so
			// the path does not bounce straight back through it.
			if(!portalTrigger || (portalTrigger && overlapObj[index] != portal))
			{
				CheckPortalPoints(point, index);
				portal = overlapObj[index].GetComponent<Portal>().pair.collider2D;
				portalTrigger = true;
			}
		}
	}

	void CaseSpike(Vector3 point, int index, float fDrag)
	{
		// A spike ends the prediction at this sample.
		currentDistance = allowedMaxDistance;
		velocity = Vector3.zero;
		portal = null;
	}

	void CaseZeroGravity(Vector3 point, int index, float fDrag)
	{
		// Subtracts gravity with the same velocityStep scaling used for the force step.
		velocity += -(Vector3)Physics2D.gravity * velocityStep;
	}

	/// <summary>
	/// Collapses renderers from the given index on to one vertex, hiding them; the default hides
	/// all.
	/// </summary>
	public void ClearPath(int from = 0)
	{
		for(int i = from; i < rendererList.Length; i++)
		{
			if(rendererList[i] != null)
			{
				rendererList[i].SetVertexCount(1);
			}
		}
	}

	/// <summary>
	/// Starts a new list wherever consecutive points are more than 1 unit apart. The far point is
	/// appended to the old list first, and each list draws Count-1 vertices, so the last point of
	/// every list is not drawn. For example, A, B, C (far), D gives [A,B,C] and [D], which draws
	/// A-B only.
	/// </summary>
	void DrawLines()
	{
		List<List<Vector3>> cPoints = new List<List<Vector3>>();
		cPoints.Add(new List<Vector3>());
		cPoints[0].Add(allPoints[0]);
		int currentIndex = 0;
		for(int i = 1; i < allPoints.Count; i++)
		{
			cPoints[currentIndex].Add(allPoints[i]);
			if(Vector3.Distance(allPoints[i - 1], allPoints[i]) > 1f)
			{
				currentIndex++;
				cPoints.Add(new List<Vector3>());
			}
		}
		currentWidth = maxWidth;
		for(int i = 0; i < cPoints.Count; i++)
		{
			if(rendererList[i] == null)
			{
				rendererList[i] = ((GameObject)Instantiate(lineRenderer)).GetComponent<LineRenderer>();
				rendererList[i].transform.parent = transform;
			}
			rendererList[i].SetVertexCount((cPoints[i].Count -1) < 0 ? 0 : cPoints[i].Count -1);
			for(int j = 0; j < cPoints[i].Count - 1; j++)
			{
				rendererList[i].SetPosition(j, cPoints[i][j]);
			}
			// Each segment narrows toward minWidth by its share of all points. For example,
			// maxWidth 1, minWidth 0 and half the points end that segment at 0.5.
			nextWidth = Mathf.Lerp(currentWidth, minWidth, (float)cPoints[i].Count / pointsCount);
			rendererList[i].SetWidth(currentWidth, nextWidth);
			currentWidth = nextWidth;
		}
		ClearPath(cPoints.Count);
	}

	void ClearOverlapArray()
	{
		for(int i = 0; i < overlapObj.Length; i++)
		{
			overlapObj[i] = null;
		}
	}

	bool ArrayContainsPortal(Collider2D obj = null)
	{
		if(obj == null)
		{
			for(int i = 0; i < overlapObj.Length; i++)
			{
				if(overlapObj[i] && overlapObj[i].CompareTag(Tags.Portal))
				{
					return true;
				}
			}
		
			return false;
		}

		for(int i = 0; i < overlapObj.Length; i++)
		{
			if(overlapObj[i] == obj && overlapObj[i].CompareTag(Tags.Portal))
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Returns tan(ang)/tan(70°) for angles from vertical. Below 5° it returns 0, so near-vertical
	/// landings stop; above 70° it returns 1. For example, 30° gives 0.577/2.747 ≈ 0.21.
	/// </summary>
	float GetDumpingValue(float ang)
	{
		maxValue = 1f / Mathf.Tan(70f * Mathf.PI / 180f);
		if(ang < 5f)
			return 0f;
		if(ang > 70f)
			return 1f;	
		return maxValue / (1f / Mathf.Tan(ang * Mathf.PI / 180f));
	}
}
