// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;//set when Destroy takes effect
		private string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		//a destroyed object equals null
		private static bool Same(Object a, Object b)
		{
			if((object)a == null)
				return (object)b == null || b.destroyed;
			if((object)b == null)
				return a.destroyed;
			return (object)a == (object)b;
		}

		public static bool operator ==(Object a, Object b) { return Same(a, b); }
		public static bool operator !=(Object a, Object b) { return !Same(a, b); }
		public static implicit operator bool(Object o) { return !Same(o, null); }
		public override bool Equals(object o) { return Same(this, o as Object); }
		public override int GetHashCode() { return base.GetHashCode(); }

		//takes effect at the end of the frame
		public static void Destroy(Object obj)
		{
			if(obj)
				Engine.doomed.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : (GameObject)obj;
			while(go.transform.parent != null)
				go = go.transform.parent.gameObject;
			go.kept = true;
		}

		public static Object Instantiate(Object original)
		{
			// Unity also clones a component passed in and returns the clone's component; this stub
			// casts to GameObject, so only game objects can be copied.
			GameObject copy = Engine.Copy((GameObject)original);
			Engine.Refresh(copy);
			return copy;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Engine.Copy((GameObject)original);
			copy.transform.position = position;
			// Only the rotation's z angle is kept, since the eulerAngles setter reads z alone;
			// Unity applies the whole rotation.
			copy.transform.eulerAngles = rotation.eulerAngles;
			Engine.Refresh(copy);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool prefab;//built by the host, never awoken or updated
		internal bool kept;//survives scene loads
		public string tag = "Untagged";
		private Transform mTransform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			mTransform = new Transform();
			Attach(mTransform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool live { get { return !destroyed && !prefab && activeInHierarchy; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public void SetActive(bool value)
		{
			if(active == value)
				return;
			active = value;
			Engine.Refresh(this);
		}

		public bool CompareTag(string value)
		{
			// An undefined tag just gives false in this stub, unlike Unity, which throws.
			return tag == value;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			Engine.components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)System.Activator.CreateInstance(typeof(T), true);
			Attach(c);
			Engine.Refresh(this);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach(Component c in components)
				if(c is T && !c.destroyed)
					return c as T;
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			// Inactive children are searched too, unlike Unity, whose generic call skips
			// components on inactive game objects.
			T found = GetComponent<T>();
			for(int i = 0; found == null && i < transform.childCount; i++)
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			return found;
		}

		//calls the method on every script of this object
		public void SendMessage(string methodName, object value = null)
		{
			if(!activeInHierarchy)
				return;
			foreach(Component c in components.ToArray())
				if(c is MonoBehaviour)
					Engine.Send((MonoBehaviour)c, methodName, value);
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public bool CompareTag(string value) { return go.CompareTag(value); }
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabledState = true;

		public bool enabled
		{
			get { return enabledState; }
			set
			{
				if(enabledState == value)
					return;
				enabledState = value;
				Engine.Refresh(gameObject);
			}
		}
	}

	//position, scale and a turn about z, each relative to the parent
	public class Transform : Component
	{
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal float localAngle;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Only the world position is kept across a new parent; Unity also keeps the world
				// rotation and scale.
				Vector3 world = position;
				SetParent(value);
				position = world;
				Engine.Refresh(gameObject);
			}
		}

		internal void SetParent(Transform value)
		{
			if(parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if(value != null)
				value.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only a direct child's exact name matches; Unity also accepts a path such as a/b.
		/// </summary>
		public Transform Find(string name) { return children.Find(c => c.name == name); }

		public Vector3 position
		{
			get { return parent != null ? parent.TransformPoint(localPosition) : localPosition; }
			set { localPosition = parent != null ? parent.InverseTransformPoint(value) : value; }
		}

		internal float angle { get { return localAngle + (parent != null ? parent.angle : 0); } }
		internal float lossyScale { get { return Mathf.Max(Mathf.Abs(localScale.x), Mathf.Abs(localScale.y)) * (parent != null ? parent.lossyScale : 1); } }

		public Vector3 eulerAngles
		{
			get { return new Vector3(0, 0, ((angle % 360) + 360) % 360); }
			set { localAngle = value.z - (parent != null ? parent.angle : 0); }
		}

		private static Vector3 Turn(Vector3 v, float degrees)
		{
			float c = Mathf.Cos(degrees * Mathf.Deg2Rad);
			float s = Mathf.Sin(degrees * Mathf.Deg2Rad);
			return new Vector3(c * v.x - s * v.y, s * v.x + c * v.y, v.z);
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + Turn(new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z), localAngle);
			return parent != null ? parent.TransformPoint(p) : p;
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = Turn((parent != null ? parent.InverseTransformPoint(point) : point) - localPosition, -localAngle);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		//a world direction in local axes: the turn only, no position or scale
		public Vector3 InverseTransformDirection(Vector3 direction) { return Turn(direction, -angle); }
	}
}
