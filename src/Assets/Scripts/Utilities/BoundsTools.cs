using UnityEngine;

public class BoundsTools {

	//the point lies above the box's top edge, within its horizontal extent
	public static bool PointIsStrictlyAboveBoxCollider(Collider2D box, Vector3 point)
	{
		Bounds bounds=box.bounds;
		return point.y>bounds.max.y && point.x>bounds.min.x && point.x<bounds.max.x;
	}
}
