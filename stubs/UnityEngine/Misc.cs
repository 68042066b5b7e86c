// Stand-in for the Unity engine (UnityEngine): time, input, screen, application, prefs, resources, log,
// camera, and plain audio, renderers and particles that print what they play.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal const float frameTime = 1f / 30f;
		internal static bool inFixedStep;
		internal static float fixedTime;
		internal static float levelLoad;

		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Outside fixed steps, deltaTime is fixed at 1/30 s here, where Unity measures the real
		/// frame time.
		/// </summary>
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameTime; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeSinceLevelLoad { get { return time - levelLoad; } }

		internal static void Reset()
		{
			time = fixedTime = levelLoad = 0;
			frameCount = 0;
		}
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	public static class Input
	{
		public static Vector3 mousePosition;//set by the host
		internal static bool mouseDown;
		internal static bool mouseUp;
		internal static KeyCode key;

		/// <summary>
		/// Only the left button (0) is tracked in this stub; Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode value) { return value != KeyCode.None && key == value; }

		internal static void Clear()
		{
			mouseDown = mouseUp = false;
			key = KeyCode.None;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// Size is fixed at 960 by 640 here, unlike Unity, which reports the actual window or
		/// display size.
		/// </summary>
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
		public static int sleepTimeout;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; }
		public static int levelCount { get { return Engine.sceneNames.Count; } }

		//after the current frame
		public static void LoadLevel(string name)
		{
			Engine.nextScene = name;
		}

		public static void Quit()
		{
			System.Console.WriteLine("quit");
			PlayerPrefs.Save();//as Unity writes the prefs at quit
			Engine.quit = true;
		}

		public static void OpenURL(string url)
		{
			System.Console.WriteLine("url " + url);
		}
	}

	//kept in memory, written to the host's file on Save
	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		private static string file;

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if(path == null || !File.Exists(path))
				return;
			foreach(string[] line in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(l => l.Length == 3))
			{
				if(line[0] == "int")
					values[line[1]] = int.Parse(line[2], CultureInfo.InvariantCulture);
				else if(line[0] == "float")
					values[line[1]] = float.Parse(line[2], CultureInfo.InvariantCulture);
				else
					values[line[1]] = line[2];
			}
		}

		public static void Save()
		{
			if(file != null)
				File.WriteAllLines(file, values.Select(p => (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + p.Key + "\t" + Text(p.Value)));
		}

		public static string Text(object value)
		{
			return System.Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		private static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }
		public static IDictionary<string, object> All() { return values; }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Object found;
			return Engine.resources.TryGetValue(path, out found) ? found : null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine("log " + message); }
		public static void LogWarning(object message) { System.Console.WriteLine("warning " + message); }
		public static void LogError(object message) { System.Console.WriteLine("error " + message); }
	}

	public enum CameraClearFlags
	{
		SolidColor,
		Depth
	}

	//orthographic, looking along z
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;
		public CameraClearFlags clearFlags;

		public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")); } }

		private float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

		/// <summary>
		/// This stub ignores camera rotation and the orthographic flag, mapping as an unrotated
		/// orthographic view; Unity applies the full camera projection.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 p = point - transform.position;
			return new Vector3(p.x * PixelsPerUnit + Screen.width / 2f, p.y * PixelsPerUnit + Screen.height / 2f, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			return transform.position + new Vector3((point.x - Screen.width / 2f) / PixelsPerUnit, (point.y - Screen.height / 2f) / PixelsPerUnit, point.z);
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		/// <summary>
		/// Play only prints a line here; Unity plays the clip.
		/// </summary>
		public void Play()
		{
			System.Console.WriteLine("sound " + (clip != null ? clip.name : "none") + (loop ? " loop" : "") + " at " + PlayerPrefs.Text(volume));
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingLayerID;
		public int sortingOrder;
	}

	public class LineRenderer : Renderer
	{
		public List<Vector3> positions = new List<Vector3>();
		public float startWidth;
		public float endWidth;

		public void SetVertexCount(int count)
		{
			while(positions.Count > count)
				positions.RemoveAt(positions.Count - 1);
			while(positions.Count < count)
				positions.Add(Vector3.zero);
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}
	}

	public class TrailRenderer : Renderer
	{
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class RangeAttribute : System.Attribute
	{
		/// <summary>
		/// Here min and max are dropped, while Unity keeps them in the attribute's min and max
		/// fields.
		/// </summary>
		public RangeAttribute(float min, float max)
		{
		}
	}

	public class ExecuteInEditMode : System.Attribute
	{
	}
}
