// Stand-in for the Unity engine (UnityEngine): not Unity, only the members that the game's scripts and
// the host example call, with Unity's behaviour where the scripts rely on it. EngineHost (Host.cs)
// runs the scenes, the life cycle and the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		/// <summary>
		/// Equals is plain reference equality, so a destroyed object is not Equals(null). In Unity,
		/// Equals compares as == does and treats a destroyed object as null.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public static T Instantiate<T>(T original) where T : Object { return (T)EngineHost.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)EngineHost.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { EngineHost.Destroy(obj); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineHost.Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool self = true, asset;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { go = this };
			components.Add(transform);
			EngineHost.Register(this);
		}

		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy
		{
			get { return self && !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			EngineHost.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type, true);
			EngineHost.InitSerialized(c);
			c.go = this;
			components.Add(c);
			EngineHost.Added(c);
			return c;
		}

		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		// Only active objects are searched, as Unity does by default.
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			foreach (GameObject g in EngineHost.Tree(this, g => g == this || g.self))
				found.AddRange(g.components.Where(c => !c.destroyed).OfType<T>());
			return found.ToArray();
		}
		// Active objects by name, or by an "A/B" path of names.
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in EngineHost.Live())
			{
				if (!go.activeInHierarchy || go.name != path[path.Length - 1]) continue;
				Transform t = go.transform;
				int i = path.Length - 2;
				for (; i >= 0 && path[i] != ""; i--)
				{
					t = t.parent;
					if (t == null || t.name != path[i]) break;
				}
				if (i < 0 || (path[i] == "" && t.parent == null)) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public bool CompareTag(string t) { return go.tag == t; }
	}

	public class Behaviour : Component
	{
		internal bool on = true, awoken, started;
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				EngineHost.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }
		/// <summary>
		/// Nothing is returned, unlike Unity's StartCoroutine, which returns a Coroutine handle. A
		/// routine here has no StopCoroutine, so it ends only with its last step or when its object
		/// is destroyed or deactivated (see EngineHost.Resume).
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { EngineHost.StartCoroutine(this, routine); }
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		// Positions compose by adding the parent's; rotation and scale do not compose.
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}
		public Quaternion rotation { get { return Quaternion.Euler(localEulerAngles); } set { localEulerAngles = value.eulerAngles; } }
		/// <summary>
		/// Only the local pitch (x) and yaw (y) are used: roll and the parents' rotations are left
		/// out, while Unity uses the full world rotation. With angles (0, 90, 0) this gives (1, 0,
		/// 0), and with (90, 0, 0) it gives (0, -1, 0), both as in Unity.
		/// </summary>
		public Vector3 forward
		{
			get
			{
				float pitch = localEulerAngles.x * Mathf.Deg2Rad, yaw = localEulerAngles.y * Mathf.Deg2Rad;
				return new Vector3((float)(Math.Sin(yaw) * Math.Cos(pitch)), (float)-Math.Sin(pitch), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
			}
		}
		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			bool was = go.activeInHierarchy;
			Vector3 world = position;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
			EngineHost.ActiveChanged(go, was);
		}
	}

	public class RectTransform : Transform { }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	// Holds Euler angles in degrees, which is all the scripts need of a rotation.
	public struct Quaternion
	{
		Vector3 angles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { angles = euler }; }
		public Vector3 eulerAngles { get { return new Vector3(Wrap(angles.x), Wrap(angles.y), Wrap(angles.z)); } }
		static float Wrap(float a) { a %= 360f; return a < 0 ? a + 360f : a; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180);
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) { rng = new System.Random(seed); }
		// The int form leaves out max; the float form includes it.
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static int RandomRange(int min, int max) { return Range(min, max); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode { P }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return EngineHost.keysDown.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		// The host loads the scene once the current frame or action is over.
		// As Unity, a scene that is not there is logged as an error and the current one stays.
		public static void LoadLevel(string name)
		{
			if (EngineHost.SceneNumber(name) < 0) Console.WriteLine("Error: no scene is named " + name);
			else EngineHost.pendingScene = name;
		}

		public static void LoadLevel(int index)
		{
			string name = EngineHost.SceneName(index);
			if (name == null) Console.WriteLine("Error: no scene has the number " + index);
			else EngineHost.pendingScene = name;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		// A plain stand-in: the world is flat ground at y = 0.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			if (direction.y == 0 || origin.y / -direction.y < 0) return false;
			hitInfo.point = origin + direction * (origin.y / -direction.y);
			return true;
		}
	}

	// Held in memory, read from PlayerPrefs.txt in the working directory at first use and written back by Save
	// (the host calls it when it quits, as Unity writes them at quit).
	public static class PlayerPrefs
	{
		public const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> store;
		static Dictionary<string, object> Store
		{
			get
			{
				if (store == null)
				{
					store = new Dictionary<string, object>();
					if (File.Exists(FileName))
						foreach (string line in File.ReadAllLines(FileName))
						{
							string[] p = line.Split('\t');
							if (p.Length != 3) continue;
							store[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
								: p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
						}
				}
				return store;
			}
		}

		public static void Save()
		{
			File.WriteAllLines(FileName, Store.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string")
				+ "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}

		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void DeleteKey(string key) { Store.Remove(key); }
		public static void DeleteAll() { Store.Clear(); }
		static T Get<T>(string key, T defaultValue) { object v; return Store.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { Store[key] = value; }
		public static void SetFloat(string key, float value) { Store[key] = value; }
		public static void SetString(string key, string value) { Store[key] = value; }
	}

	// Sound and animation are not played; they record that they were asked to.
	public class AudioSource : Behaviour
	{
		/// <summary>
		/// isPlaying stays true once Play is called, and no clip is ever read. Unity's AudioSource
		/// and Animation turn it back to false when the sound or animation ends.
		/// </summary>
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class Animator : Behaviour
	{
		/// <summary>
		/// No state machine runs and nothing consumes the trigger: only the last name given is
		/// kept.
		/// </summary>
		public string lastTrigger;
		public void SetTrigger(string name) { lastTrigger = name; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class Canvas : Behaviour { }
	/// <summary>
	/// A Collider here has no isTrigger, shape or bounds. It only marks an object that
	/// EngineHost.Trigger will accept.
	/// </summary>
	public class Collider : Component { }

	// Art is a blank placeholder that only has a name.
	public class Sprite : Object { }

	public class WaitForEndOfFrame { }
	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public Sprite sprite; public Color color = Color.white; }
	public struct ColorBlock { public Color normalColor, highlightedColor; }
	public class Button : Behaviour { public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white }; }
	public class Scrollbar : Behaviour { public float size = 1; }
	/// <summary>
	/// No layout is done: children keep the local positions they are given, while Unity's
	/// GridLayoutGroup places them in grid cells.
	/// </summary>
	public class GridLayoutGroup : Behaviour { }
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { public GameObject pointerDrag; }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}

namespace UnityStandardAssets.ImageEffects
{
	// Stand-in for the blur image effect: nothing is drawn.
	public class BlurOptimized : UnityEngine.MonoBehaviour { }
}
