// Stand-in for the Unity engine (UnityEngine): the player loop that the host program drives
// (scenes, frames, lifecycle messages by reflection, coroutines, destruction and copies).
// Engine is not a Unity class: it is the part of the stand-in that the host calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> components = new List<Component>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<string> sceneNames = new List<string>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static string nextScene;
		private static Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
		private static Dictionary<System.Tuple<System.Type, string>, MethodInfo> methods = new Dictionary<System.Tuple<System.Type, string>, MethodInfo>();
		private static int building;
		public static bool quit;//Application.Quit was called

		//forgets every object, scene and resource, and reads the player prefs from the file
		public static void Reset(string prefsFile)
		{
			foreach(GameObject go in objects.ToArray())
				if(go.transform.parent == null)
					DestroyNow(go);
			doomed.Clear();
			sceneNames.Clear();
			scenes.Clear();
			resources.Clear();
			nextScene = null;
			quit = false;
			Time.Reset();
			Input.Clear();
			Physics2D.contacts.Clear();
			PlayerPrefs.Load(prefsFile);
		}

		public static void AddScene(string name, System.Action build)
		{
			scenes[name] = build;
			sceneNames.Add(name);
		}

		public static void AddResource(string path, Object value)
		{
			resources[path] = value;
		}

		//runs the builder, then awakes what it made: the fields are set before Awake
		public static void Build(System.Action build)
		{
			building++;
			try
			{
				build();
			}
			finally
			{
				building--;
			}
			foreach(GameObject go in objects.ToArray())
				if(go.transform.parent == null)
					Refresh(go);
			Flush();
		}

		//keeps the object and its children out of the scene, for Instantiate
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			for(int i = 0; i < go.transform.childCount; i++)
				Prefab(go.transform.GetChild(i).gameObject);
			return go;
		}

		public static void LoadLevel(string name)
		{
			if(!scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded");
				return;
			}
			foreach(GameObject go in objects.ToArray())
				if(go.transform.parent == null && !go.kept && !go.prefab)
					DestroyNow(go);
			Application.loadedLevelName = name;
			Time.levelLoad = Time.time;
			System.Console.WriteLine("scene " + name);
			Build(scenes[name]);
		}

		public static void Frame()
		{
			// Each frame adds a set step, Time.frameTime, so time runs by frames here, not by the
			// clock as in Unity.
			Time.frameCount++;
			Time.time += Time.frameTime;
			foreach(MonoBehaviour mb in Live<MonoBehaviour>())
				if(mb.running && !mb.started)
				{
					mb.started = true;
					IEnumerator routine = Send(mb, "Start") as IEnumerator;
					if(routine != null)
						mb.StartCoroutine(routine);
				}
			while(Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-4f)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.inFixedStep = true;
				SendAll("FixedUpdate");
				Physics2D.Step();
				Time.inFixedStep = false;
			}
			SendAll("Update");
			foreach(Coroutine c in Coroutines())
				if(!c.endOfFrame && c.frame < Time.frameCount && Time.time >= c.wakeTime)
					Step(c);
			SendAll("LateUpdate");
			foreach(Coroutine c in Coroutines())
				if(c.endOfFrame)
					Step(c);
			Input.Clear();
			Flush();
			if(nextScene != null)
			{
				string name = nextScene;
				nextScene = null;
				LoadLevel(name);
			}
		}

		//host input for the next frame
		public static void Press(bool down)
		{
			Input.mouseDown = down;
			Input.mouseUp = !down;
		}

		public static void PressKey(KeyCode key)
		{
			Input.key = key;
		}

		//the active scene object of that name
		public static GameObject Find(string name)
		{
			// Matches the whole name only, whereas Unity's GameObject.Find also takes a
			// slash-separated path through the hierarchy.
			return objects.FirstOrDefault(go => go.name == name && go.live);
		}

		//the components of active scene objects
		public static List<T> Live<T>() where T : Component
		{
			return components.OfType<T>().Where(c => !c.destroyed && c.gameObject.live).ToList();
		}

		private static void SendAll(string message)
		{
			foreach(MonoBehaviour mb in Live<MonoBehaviour>())
				if(mb.running && mb.started && Method(mb.GetType(), message) != null)
					Send(mb, message);
		}

		private static List<Coroutine> Coroutines()
		{
			return Live<MonoBehaviour>().SelectMany(mb => mb.coroutines).ToList();
		}

		private static MethodInfo Method(System.Type type, string name)
		{
			System.Tuple<System.Type, string> key = System.Tuple.Create(type, name);
			MethodInfo found;
			if(methods.TryGetValue(key, out found))
				return found;
			for(System.Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			methods[key] = found;
			return found;
		}

		//calls a script's method by name, as Unity's messages do; an exception is printed and the game goes on
		internal static object Send(MonoBehaviour mb, string name, object value = null)
		{
			MethodInfo m = Method(mb.GetType(), name);
			if(m == null)
				return null;
			try
			{
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch(TargetInvocationException e)
			{
				Report(e.InnerException, mb.GetType().Name + "." + name);
				return null;
			}
		}

		private static void Report(System.Exception e, string where)
		{
			System.Console.WriteLine(e.GetType().Name + " in " + where + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
		}

		internal static void Step(Coroutine c)
		{
			if(c.done)
				return;
			bool more = false;
			try
			{
				more = c.routine.MoveNext();
			}
			catch(System.Exception e)
			{
				Report(e, c.owner.GetType().Name + " coroutine");
			}
			if(!more || c.done)
			{
				c.done = true;
				c.owner.coroutines.Remove(c);
				return;
			}
			object wait = c.routine.Current;
			c.frame = Time.frameCount;
			c.endOfFrame = wait is WaitForEndOfFrame;
			// Only WaitForSeconds and WaitForEndOfFrame are told apart here; any other yielded
			// value, a nested coroutine included, resumes on the next frame, while Unity waits for
			// a yielded coroutine to finish.
			c.wakeTime = wait is WaitForSeconds ? Time.time + ((WaitForSeconds)wait).seconds : 0;
		}

		//Awake, OnEnable and OnDisable for what changed under this object
		internal static void Refresh(GameObject go)
		{
			if(building > 0 || go.destroyed)
				return;
			foreach(MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if(go.live && !mb.awoken && !mb.destroyed)
				{
					mb.awoken = true;
					Send(mb, "Awake");
				}
				bool on = go.live && mb.enabledState && mb.awoken && !mb.destroyed;
				if(on == mb.running)
					continue;
				mb.running = on;
				Send(mb, on ? "OnEnable" : "OnDisable");
				if(!go.activeInHierarchy)
					mb.StopAllCoroutines();
			}
			for(int i = 0; i < go.transform.childCount; i++)
				Refresh(go.transform.GetChild(i).gameObject);
		}

		private static void Flush()
		{
			while(doomed.Count > 0)
			{
				Object[] now = doomed.ToArray();
				doomed.Clear();
				foreach(Object obj in now)
					DestroyNow(obj);
			}
		}

		private static void DestroyNow(Object obj)
		{
			if(obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if(go != null)
			{
				for(int i = go.transform.childCount - 1; i >= 0; i--)
					DestroyNow(go.transform.GetChild(i).gameObject);
				foreach(Component c in go.components.ToArray())
					DestroyNow(c);
				go.transform.SetParent(null);
				objects.Remove(go);
				go.destroyed = true;
				return;
			}
			Component comp = (Component)obj;
			MonoBehaviour mb = comp as MonoBehaviour;
			if(mb != null)
			{
				if(mb.running)
				{
					mb.running = false;
					Send(mb, "OnDisable");
				}
				mb.StopAllCoroutines();
				if(mb.awoken)
					Send(mb, "OnDestroy");
			}
			comp.destroyed = true;
			comp.go.components.Remove(comp);
			components.Remove(comp);
		}

		//copies a hierarchy with its components' public fields; references inside it point at the copies
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			building++;
			GameObject copy = CopyTree(original, null, map);
			foreach(KeyValuePair<Object, Object> pair in map)
				if(pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			building--;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.active = original.active;
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copy.transform.localAngle = original.transform.localAngle;
			foreach(Component c in original.components)
				if(!(c is Transform))
				{
					Component twin = (Component)System.Activator.CreateInstance(c.GetType(), true);
					copy.Attach(twin);
					map[c] = twin;
				}
			for(int i = 0; i < original.transform.childCount; i++)
				CopyTree(original.transform.GetChild(i).gameObject, copy.transform, map);
			return copy;
		}

		private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			// Copies public fields only, whereas Unity's Instantiate also copies private fields
			// marked SerializeField.
			foreach(FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				f.SetValue(to, CopyValue(f.GetValue(from), map));
			if(from is Behaviour)
				((Behaviour)to).enabledState = ((Behaviour)from).enabledState;
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if(value == null || value is string || value.GetType().IsValueType)
				return value;
			Object twin;
			if(value is Object)
				return map.TryGetValue((Object)value, out twin) ? twin : value;
			System.Array array = value as System.Array;
			if(array != null)
			{
				System.Array copy = System.Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for(int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if(list != null)
			{
				IList copy = (IList)System.Activator.CreateInstance(value.GetType());
				foreach(object item in list)
					copy.Add(CopyValue(item, map));
				return copy;
			}
			if(value.GetType().IsDefined(typeof(System.SerializableAttribute), false))
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}
}
