// Stand-in for the Unity engine (UnityEngine): a small 2D physics (moving circles against circles, boxes
// and convex polygons, triggers, collisions with push-out and bounce, queries) and a 3D raycast against boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;
		public bool isKinematic;
	}

	public class PhysicsMaterial2D : Object
	{
		public float bounciness;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public Vector2 normal;
		public float fraction;
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public PhysicsMaterial2D sharedMaterial;

		internal bool live { get { return enabled && !destroyed && gameObject.live; } }

		//how deep a circle goes into this shape and the way out (negative: the gap between them)
		internal abstract float Depth(Vector2 center, float radius, out Vector2 normal);

		//where the segment first enters this shape, as a fraction of it
		internal abstract bool Cast(Vector2 from, Vector2 to, out float fraction, out Vector2 normal);

		internal abstract Vector2[] Extent();

		public bool OverlapPoint(Vector2 point)
		{
			Vector2 normal;
			return Depth(point, 0, out normal) >= 0;
		}

		public Bounds bounds
		{
			get
			{
				Vector2[] e = Extent();
				return new Bounds { min = new Vector2(e.Min(p => p.x), e.Min(p => p.y)), max = new Vector2(e.Max(p => p.x), e.Max(p => p.y)) };
			}
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal Vector2 Center { get { return transform.position; } }
		internal float Radius { get { return radius * transform.lossyScale; } }

		internal override float Depth(Vector2 center, float r, out Vector2 normal)
		{
			Vector2 d = center - Center;
			normal = d.magnitude > 0 ? d.normalized : Vector2.up;
			return r + Radius - d.magnitude;
		}

		internal override bool Cast(Vector2 from, Vector2 to, out float fraction, out Vector2 normal)
		{
			Vector2 dir = to - from;
			Vector2 f = from - Center;
			float a = Vector2.Dot(dir, dir);
			float b = 2 * Vector2.Dot(f, dir);
			float c = Vector2.Dot(f, f) - Radius * Radius;
			fraction = 0;
			normal = -dir.normalized;
			if(c <= 0)
				return true;
			float disc = b * b - 4 * a * c;
			if(a == 0 || disc < 0)
				return false;
			fraction = (-b - Mathf.Sqrt(disc)) / (2 * a);
			normal = (from + dir * fraction - Center).normalized;
			return fraction >= 0 && fraction <= 1;
		}

		internal override Vector2[] Extent()
		{
			return new Vector2[] { Center - Vector2.one * Radius, Center + Vector2.one * Radius };
		}
	}

	//a convex polygon in its transform's space
	public abstract class PolygonShape2D : Collider2D
	{
		internal abstract Vector2[] LocalPoints();

		internal override Vector2[] Extent()
		{
			return LocalPoints().Select(p => (Vector2)transform.TransformPoint(p)).ToArray();
		}

		private static Vector2 Middle(Vector2[] p)
		{
			return p.Aggregate(Vector2.zero, (s, q) => s + q) / p.Length;
		}

		private static Vector2 Outward(Vector2 a, Vector2 b, Vector2 middle)
		{
			Vector2 n = new Vector2(b.y - a.y, a.x - b.x).normalized;
			return Vector2.Dot(n, a - middle) < 0 ? -n : n;
		}

		internal override float Depth(Vector2 center, float radius, out Vector2 normal)
		{
			Vector2[] p = Extent();
			Vector2 middle = Middle(p);
			bool inside = true;
			float best = float.MaxValue;
			normal = Vector2.up;
			for(int i = 0; i < p.Length; i++)
			{
				Vector2 a = p[i];
				Vector2 b = p[(i + 1) % p.Length];
				Vector2 n = Outward(a, b, middle);
				if(Vector2.Dot(center - a, n) > 0)
					inside = false;
				Vector2 ab = b - a;
				float t = Mathf.Clamp01(Vector2.Dot(center - a, ab) / Mathf.Max(Vector2.Dot(ab, ab), 1e-9f));
				Vector2 closest = a + ab * t;
				float d = Vector2.Distance(center, closest);
				if(d < best)
				{
					best = d;
					normal = d > 1e-6f ? (center - closest) / d : n;
				}
			}
			if(!inside)
				return radius - best;
			if(best > 1e-6f)
				normal = -normal;
			return radius + best;
		}

		internal override bool Cast(Vector2 from, Vector2 to, out float fraction, out Vector2 normal)
		{
			Vector2 gap;
			Vector2 dir = to - from;
			fraction = 0;
			normal = -dir.normalized;
			if(Depth(from, 0, out gap) >= 0)
				return true;
			Vector2[] p = Extent();
			Vector2 middle = Middle(p);
			bool hit = false;
			fraction = float.MaxValue;
			for(int i = 0; i < p.Length; i++)
			{
				Vector2 a = p[i];
				Vector2 e = p[(i + 1) % p.Length] - a;
				float cross = dir.x * e.y - dir.y * e.x;
				if(Mathf.Abs(cross) < 1e-9f)
					continue;
				float t = ((a.x - from.x) * e.y - (a.y - from.y) * e.x) / cross;
				float s = ((a.x - from.x) * dir.y - (a.y - from.y) * dir.x) / cross;
				if(t >= 0 && t <= 1 && s >= 0 && s <= 1 && t < fraction)
				{
					hit = true;
					fraction = t;
					normal = Outward(a, a + e, middle);
				}
			}
			return hit;
		}
	}

	public class BoxCollider2D : PolygonShape2D
	{
		public Vector2 size = Vector2.one;

		internal override Vector2[] LocalPoints()
		{
			Vector2 h = size / 2;
			return new Vector2[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(h.x, h.y), new Vector2(-h.x, h.y) };
		}
	}

	public class PolygonCollider2D : PolygonShape2D
	{
		public Vector2[] points = new Vector2[0];

		internal override Vector2[] LocalPoints()
		{
			return points;
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		private const float touching = 0.01f;//a gap this small still counts as a contact
		internal static HashSet<System.Tuple<Collider2D, Collider2D>> contacts = new HashSet<System.Tuple<Collider2D, Collider2D>>();

		private static List<Collider2D> Live()
		{
			return Engine.Live<Collider2D>().Where(c => c.live).ToList();
		}

		//moves the bodies, pushes them out of what they hit and sends the trigger and collision messages
		internal static void Step()
		{
			float dt = Time.fixedDeltaTime;
			List<Collider2D> colliders = Live();
			HashSet<System.Tuple<Collider2D, Collider2D>> now = new HashSet<System.Tuple<Collider2D, Collider2D>>();
			foreach(Rigidbody2D body in Engine.Live<Rigidbody2D>())
			{
				// A kinematic body does not move by its velocity in this stub, unlike Unity, where
				// a kinematic body moves by its velocity but ignores gravity.
				if(!body.isKinematic)
				{
					body.velocity += gravity * body.gravityScale * dt;
					body.transform.position += (Vector3)(body.velocity * dt);
				}
				// Only the body's circle colliders are moved against the other colliders. A body
				// with only a box or polygon collider passes through everything and gets no
				// messages, unlike Unity, which collides every shape.
				foreach(CircleCollider2D mine in colliders.OfType<CircleCollider2D>().Where(c => c.gameObject == body.gameObject))
					foreach(Collider2D other in colliders.Where(c => c.gameObject != body.gameObject))
					{
						Vector2 normal;
						float depth = other.Depth(mine.Center, mine.Radius, out normal);
						if(depth < -touching)
							continue;
						now.Add(System.Tuple.Create((Collider2D)mine, other));
						if(mine.isTrigger || other.isTrigger || body.isKinematic || depth <= 0)
							continue;
						body.transform.position += (Vector3)(normal * depth);
						float into = Vector2.Dot(body.velocity, normal);
						if(into >= 0)
							continue;
						float bounce = Mathf.Max(mine.sharedMaterial != null ? mine.sharedMaterial.bounciness : 0, other.sharedMaterial != null ? other.sharedMaterial.bounciness : 0);
						body.velocity -= normal * into * (-into * bounce < 1 ? 1 : 1 + bounce);
					}
			}
			HashSet<System.Tuple<Collider2D, Collider2D>> before = contacts;
			contacts = now;
			foreach(System.Tuple<Collider2D, Collider2D> pair in now)
				Tell(pair, before.Contains(pair) ? "Stay2D" : "Enter2D");
			foreach(System.Tuple<Collider2D, Collider2D> pair in before)
				if(!now.Contains(pair) && pair.Item1.live && pair.Item2.live)
					Tell(pair, "Exit2D");
		}

		private static void Tell(System.Tuple<Collider2D, Collider2D> pair, string what)
		{
			bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
			// Non-trigger contacts get no message on the steps between enter and exit, unlike
			// Unity, which sends OnCollisionStay2D on each step of the contact.
			if(!trigger && what == "Stay2D")
				return;
			string message = (trigger ? "OnTrigger" : "OnCollision") + what;
			pair.Item1.SendMessage(message, trigger ? (object)pair.Item2 : new Collision2D { collider = pair.Item2 });
			pair.Item2.SendMessage(message, trigger ? (object)pair.Item1 : new Collision2D { collider = pair.Item1 });
		}

		public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results)
		{
			Vector2 normal;
			Collider2D[] found = Live().Where(c => c.Depth(point, radius, out normal) >= 0).Take(results.Length).ToArray();
			found.CopyTo(results, 0);
			return found.Length;
		}

		//hits in order along the segment
		public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results)
		{
			List<RaycastHit2D> hits = new List<RaycastHit2D>();
			foreach(Collider2D c in Live())
			{
				float fraction;
				Vector2 normal;
				if(c.Cast(start, end, out fraction, out normal))
					hits.Add(new RaycastHit2D { collider = c, fraction = fraction, normal = normal, point = start + (end - start) * fraction });
			}
			RaycastHit2D[] found = hits.OrderBy(h => h.fraction).Take(results.Length).ToArray();
			found.CopyTo(results, 0);
			return found.Length;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		//the nearest box that the ray goes through, tested in each box's own space
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach(BoxCollider box in Engine.Live<BoxCollider>().Where(b => b.enabled))
			{
				Vector3 from = box.transform.InverseTransformPoint(ray.origin) - box.center;
				Vector3 dir = box.transform.InverseTransformPoint(ray.origin + ray.direction) - box.center - from;
				float enter = 0;
				float leave = float.MaxValue;
				float[] o = { from.x, from.y, from.z };
				float[] d = { dir.x, dir.y, dir.z };
				float[] h = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
				for(int i = 0; i < 3 && enter <= leave; i++)
				{
					if(Mathf.Abs(d[i]) < 1e-9f)
					{
						if(Mathf.Abs(o[i]) > h[i])
							leave = -1;
						continue;
					}
					float t1 = (-h[i] - o[i]) / d[i];
					float t2 = (h[i] - o[i]) / d[i];
					enter = Mathf.Max(enter, Mathf.Min(t1, t2));
					leave = Mathf.Min(leave, Mathf.Max(t1, t2));
				}
				// A ray that starts inside a box has enter 0 here, so that box is hit at once,
				// while Unity's Raycast does not report colliders that contain the ray's origin.
				if(enter <= leave && enter < nearest)
				{
					nearest = enter;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}
}
