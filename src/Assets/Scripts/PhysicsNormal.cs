/*
 * Static helpers that find a collider's surface normal or contact point by linecasting toward the
 * target and taking the hit on that object. They share a lazily allocated buffer of 10 hits. When
 * nothing on the target is hit, each returns the vector from the point to the target's position
 * instead.
 */
using UnityEngine;

public class PhysicsNormal : MonoBehaviour {
	
	private static RaycastHit2D[] hits;
	public static Vector3 lastContactPoint;
	public static Vector3 lastNormal;

	private static Vector2 pointTo;
	public static Vector2 GetNormal(Vector2 from, Transform to)
	{
		if(hits == null)
			hits = new RaycastHit2D[10];

		int found = Physics2D.LinecastNonAlloc(from, to.position, hits);
		for(int i = 0; i < found; i++)
		{
			if(hits[i].collider.gameObject == to.gameObject)
			{
				lastContactPoint = hits[i].point;
				lastNormal = hits[i].normal;
				return hits[i].normal;
			}
		}

		return (Vector2)to.position - from;
	}

	public static Vector2 GetContactPointBasedOnNormal(Vector2 from, Transform to, Vector2 normalVal)
	{
		if(hits == null)
			hits = new RaycastHit2D[10];

		// A normal with zero x casts vertically to the target's height; any other normal casts
		// horizontally to its x.
		if(normalVal.x == 0)
		{
			pointTo.x = from.x;
			pointTo.y = to.position.y;
		}
		else
		{
			pointTo.x = to.position.x;
			pointTo.y = from.y;
		}

		int found = Physics2D.LinecastNonAlloc(from, pointTo, hits);
		for(int i = 0; i < found; i++)
		{
			if(hits[i].collider.gameObject == to.gameObject)
			{
				return hits[i].point;
			}
		}

		return (Vector2)to.position - from;
	}
}
