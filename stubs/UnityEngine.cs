// Stand-in for the Unity engine: a plain replacement for the parts the game's scripts and the
// player call (objects and components, the frame loop, scenes, input, raycasts, resources,
// PlayerPrefs, log). Engine is the host's side: the player registers scenes and runs frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static event Action frame;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> pending = new List<Component>();
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static string nextScene;
		static bool building;

		internal static void Send(Component c, string method)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try { m?.Invoke(c, null); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
		}

		internal static void Wake(Component c)
		{
			if (building) { pending.Add(c); return; }
			Send(c, "Awake");
			Send(c, "OnEnable");
		}

		internal static List<Component> Live()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject go in objects) all.AddRange(go.components);
			return all;
		}

		// One frame: Start for the new, Update for all, tweens, due Invokes, then a pending scene load.
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			foreach (Component c in Live())
				if (!c.started && !c.gameObject.destroyed) { c.started = true; Send(c, "Start"); }
			foreach (Component c in Live())
				if (!c.gameObject.destroyed) Send(c, "Update");
			frame?.Invoke();
			foreach (var i in invokes.ToArray())
				if (i.time <= Time.time && invokes.Remove(i)) Send(i.target, i.method);
			Input.buttonsDown.Clear();
			Input.keysUp.Clear();
			if (nextScene == null) return;
			foreach (GameObject go in objects.ToArray()) Object.Destroy(go);
			Application.loadedLevelName = nextScene;
			building = true;
			scenes[nextScene]();
			nextScene = null;
			building = false;
			foreach (Component c in pending.ToArray()) Wake(c);
			pending.Clear();
		}
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Accepts only a GameObject, unlike Unity's Instantiate, which also copies a component or
		/// any other Object.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original, copy = new GameObject(source.name);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component clone = (Component)Activator.CreateInstance(c.GetType());
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(clone, f.GetValue(c));
				copy.Attach(clone);
			}
			foreach (Component c in copy.components.ToArray()) Engine.Wake(c);
			return copy;
		}

		/// <summary>
		/// Unity defers destruction to the end of the frame and also accepts a component. This stub
		/// takes only a GameObject and removes it at once, so FindObjectsOfType stops returning its
		/// components in the same frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = (GameObject)obj;
			if (go.destroyed) return;
			go.destroyed = true;
			Engine.objects.Remove(go);
			Engine.invokes.RemoveAll(i => i.target.gameObject == go);
			foreach (Component c in go.components) Engine.Send(c, "OnDisable");
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.Live().OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Engine.objects.Add(this);
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(go => go.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Time.time + time));
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
		/// <summary>
		/// Ignores the parent's rotation and scale, which Unity's position applies.
		/// </summary>
		public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }
	}

	public class BoxCollider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	// Orthographic, looking along +z: a screen point is the world point straight in front of the camera.
	public class Camera : Component
	{
		/// <summary>
		/// pixelWidth and pixelHeight are plain settable fields here; in Unity they are read-only
		/// and follow the screen.
		/// </summary>
		public float orthographicSize = 5, pixelWidth = 640, pixelHeight = 960;

		float unit { get { return 2 * orthographicSize / pixelHeight; } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + (p.x - pixelWidth / 2) * unit, c.y + (p.y - pixelHeight / 2) * unit, c.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(pixelWidth / 2 + (p.x - c.x) / unit, pixelHeight / 2 + (p.y - c.y) / unit, p.z - c.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Ray(Vector3 origin) { this.origin = origin; }
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		// The object nearest the camera whose BoxCollider square holds the ray.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (BoxCollider b in Object.FindObjectsOfType<BoxCollider>())
			{
				Vector3 p = b.transform.position, s = b.transform.localScale;
				float distance = p.z - ray.origin.z;
				if (Math.Abs(ray.origin.x - p.x) <= b.size.x * s.x / 2 && Math.Abs(ray.origin.y - p.y) <= b.size.y * s.y / 2 && distance > 0 && distance < nearest)
				{
					nearest = distance;
					hit.transform = b.transform;
				}
			}
			return hit.transform != null;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public override string ToString() { return FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})"); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		/// <summary>
		/// Includes the right and top edges, whereas Unity's Rect.Contains excludes xMax and yMax.
		/// </summary>
		public bool Contains(Vector3 p) { return p.x >= x && p.x <= x + width && p.y >= y && p.y <= y + height; }
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public enum KeyCode { Escape }

	public enum RuntimePlatform { WindowsEditor, Android }

	public static class Input
	{
		// Set by the host for one frame.
		public static Vector3 mousePosition;
		public static List<string> buttonsDown = new List<string>();
		public static List<KeyCode> keysUp = new List<KeyCode>();
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static string loadedLevelName;
		// At the end of the frame the scene's objects go and the named scene is built.
		public static void LoadLevel(string name)
		{
			if (Engine.scenes.ContainsKey(name)) Engine.nextScene = name;
			else Debug.Log("Level '" + name + "' is not in the build");
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		public static void Register(string path, GameObject prefab)
		{
			Engine.objects.Remove(prefab);
			prefabs[path] = prefab;
		}

		public static Object Load(string path)
		{
			if (prefabs.ContainsKey(path)) return prefabs[path];
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file)) return null;
			TextAsset asset = new TextAsset();
			asset.text = File.ReadAllText(file);
			return asset;
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> values = new Dictionary<string, int>();
		/// <summary>
		/// Values live only in memory for the process, whereas Unity's PlayerPrefs keep them on
		/// disk between runs.
		/// </summary>
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Time
	{
		/// <summary>
		/// A fixed step, so 32 frames make one second; in Unity, deltaTime varies from frame to
		/// frame.
		/// </summary>
		public static float deltaTime = 1f / 32;
		public static float time;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public class SerializeField : Attribute { }
}
