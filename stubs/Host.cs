// Stand-in for the part of the Unity engine that runs a game: the small host-side API that Unity keeps
// inside itself (build and load a scene, run a frame, deliver a trigger contact, press a key, quit),
// and the life cycle it drives: Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable,
// OnDestroy, the trigger messages, InvokeRepeating and coroutines. An exception in a callback is
// logged and the loop goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Repeat> invokes = new List<Repeat>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static string pendingScene;
		static bool building;
		static float fixedTime;
		static int frame;

		/// <summary>Exceptions thrown by scripts, as logged.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static string CurrentScene { get; private set; }

		class Routine { public MonoBehaviour owner; public IEnumerator e; public float wake; public int frame; public bool endOfFrame; }
		class Repeat { public MonoBehaviour owner; public string method; public float next, rate; }

		// ---- the host's API ----

		/// <summary>Adds a scene; its index is the order of adding. The builder creates and wires its objects.</summary>
		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void LoadScene(string name)
		{
			Action build = scenes.First(s => s.Key == name).Value;
			foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(root);
			objects.Clear(); routines.Clear(); invokes.Clear(); toDestroy.Clear();
			pendingScene = null;
			CurrentScene = name;
			Console.WriteLine("[scene] " + name);
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList()) Awaken(root);
		}

		/// <summary>Leaves out an object built with a scene: it stays a prefab asset that only Instantiate copies.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.asset = true;
			foreach (GameObject g in Tree(go, null).ToList()) objects.Remove(g);
			return go;
		}

		public static IEnumerable<GameObject> Objects { get { return Live(); } }

		public static void PressKey(KeyCode key) { pendingKeys.Add(key); }

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void Frame(float dt = 0.02f)
		{
			frame++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += dt;
			keysDown = pendingKeys;
			pendingKeys = new HashSet<KeyCode>();

			List<MonoBehaviour> all = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in all)
				if (Running(b) && !b.started) { b.started = true; Send(b, "Start"); }
			for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime * 0.999f; fixedTime -= Time.fixedDeltaTime)
				foreach (MonoBehaviour b in all)
					if (Running(b) && b.started) Send(b, "FixedUpdate");
			foreach (MonoBehaviour b in all)
				if (Running(b) && b.started) Send(b, "Update");
			foreach (Repeat r in invokes.ToList())
			{
				if (r.owner.destroyed) { invokes.Remove(r); continue; }
				if (Time.time < r.next) continue;
				r.next += r.rate;
				Send(r.owner, r.method);
			}
			Resume(false);
			foreach (MonoBehaviour b in all)
				if (Running(b) && b.started) Send(b, "LateUpdate");
			Resume(true);
			keysDown.Clear();
			EndOfAction();
		}

		/// <summary>A trigger contact between two objects with colliders: both get the message.</summary>
		public static bool Trigger(GameObject a, GameObject b, bool enter)
		{
			// No Rigidbody is needed and no isTrigger flag is read here: any two objects that each
			// have a Collider get the message. Unity's physics sends trigger messages only when
			// one of the pair has a Rigidbody and one collider is a trigger. As in Unity, disabled
			// behaviours still get the message, since only the object's active state is checked.
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if (ca == null || cb == null) return false;
			string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
			foreach (MonoBehaviour m in a.components.OfType<MonoBehaviour>().ToList())
				if (a.activeInHierarchy && !m.destroyed) Send(m, message, cb);
			foreach (MonoBehaviour m in b.components.OfType<MonoBehaviour>().ToList())
				if (b.activeInHierarchy && !m.destroyed) Send(m, message, ca);
			EndOfAction();
			return true;
		}

		/// <summary>Ends a frame or a host action: destroys what was destroyed, then loads an asked scene.</summary>
		public static void EndOfAction()
		{
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				if (o is GameObject) DestroyNow((GameObject)o); else DestroyNow((Component)o);
			}
			if (pendingScene != null) LoadScene(pendingScene);
		}

		public static void Quit() { PlayerPrefs.Save(); }

		public static void LogException(Exception e, string where)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string line = e.GetType().Name + ": " + e.Message + " (" + where + ")";
			Errors.Add(line);
			Console.WriteLine("Exception: " + line);
		}

		// ---- the engine's side ----

		internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : null; }
		internal static int SceneNumber(string name) { return scenes.FindIndex(s => s.Key == name); }

		internal static IEnumerable<GameObject> Live() { return objects.Where(o => !o.destroyed).ToList(); }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> Tree(GameObject root, Func<GameObject, bool> enter)
		{
			if (enter != null && !enter(root)) yield break;
			yield return root;
			foreach (Transform child in root.transform.children.ToList())
				foreach (GameObject g in Tree(child.gameObject, enter)) yield return g;
		}

		static bool Running(Behaviour b) { return !b.destroyed && b.on && b.awoken && b.gameObject.activeInHierarchy; }

		internal static void Send(Component c, string name, params object[] args)
		{
			string key = c.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = c.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			if (m == null) return;
			try { m.Invoke(c, args); }
			catch (Exception e) { LogException(e, c.GetType().Name + "." + name); }
		}

		static void Awaken(GameObject root)
		{
			foreach (GameObject g in Tree(root, g => g.activeInHierarchy).ToList())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (!g.activeInHierarchy || b.destroyed) continue;
					if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
					if (b.on && g.activeInHierarchy && !b.destroyed) Send(b, "OnEnable");
				}
		}

		internal static void Added(Component c)
		{
			var b = c as MonoBehaviour;
			if (building || b == null || !c.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Send(b, "Awake");
			if (b.on && !b.destroyed) Send(b, "OnEnable");
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (building || was == now) return;
			if (now) { Awaken(go); return; }
			foreach (GameObject g in Tree(go, g => g == go || g.self).ToList())
				foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
					if (b.on && b.awoken && !b.destroyed) Send(b, "OnDisable");
		}

		internal static void EnabledChanged(Behaviour b)
		{
			var m = b as MonoBehaviour;
			if (building || m == null || !b.gameObject.activeInHierarchy) return;
			if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
			Send(m, b.on ? "OnEnable" : "OnDisable");
		}

		internal static void Destroy(Object o)
		{
			if (o != null && !toDestroy.Contains(o)) toDestroy.Add(o);
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			List<GameObject> tree = Tree(go, null).ToList();
			if (go.activeInHierarchy)
				foreach (GameObject g in tree.Where(g => g.activeInHierarchy).ToList())
					foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
						if (b.on && b.awoken && !b.destroyed) Send(b, "OnDisable");
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToList())
				{
					var b = c as MonoBehaviour;
					if (b != null && b.awoken && !b.destroyed) Send(b, "OnDestroy");
					c.destroyed = true;
				}
			foreach (GameObject g in tree) g.destroyed = true;
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			objects.RemoveAll(o => o.destroyed);
		}

		static void DestroyNow(Component c)
		{
			if (c.destroyed || c is Transform) return;
			var b = c as MonoBehaviour;
			if (b != null && Running(b)) Send(b, "OnDisable");
			if (b != null && b.awoken) Send(b, "OnDestroy");
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new Repeat { owner = owner, method = method, next = Time.time + time, rate = rate });
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator e)
		{
			Step(new Routine { owner = owner, e = e });
		}

		static void Step(Routine r)
		{
			routines.Remove(r);
			try { if (!r.e.MoveNext()) return; }
			catch (Exception ex) { LogException(ex, r.owner.GetType().Name + " coroutine"); return; }
			// Only WaitForSeconds and WaitForEndOfFrame are told apart. Any other yielded value, a
			// nested IEnumerator included, resumes the routine on the next frame. Unity would
			// first run a nested IEnumerator to its end.
			var wait = r.e.Current as WaitForSeconds;
			r.wake = wait == null ? 0 : Time.time + wait.seconds;
			r.frame = frame;
			r.endOfFrame = r.e.Current is WaitForEndOfFrame;
			routines.Add(r);
		}

		// Coroutines stop with their object, as Unity's do when it is destroyed or deactivated.
		static void Resume(bool endOfFrame)
		{
			foreach (Routine r in routines.ToList())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
				if (r.endOfFrame == endOfFrame && (endOfFrame || (r.frame < frame && Time.time >= r.wake))) Step(r);
			}
		}

		// ---- serialized fields: defaults and the copies Instantiate makes ----

		static bool Serialized(FieldInfo f)
		{
			Type t = f.FieldType;
			return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
				&& !typeof(Delegate).IsAssignableFrom(t) && (!t.IsGenericType || t.GetGenericTypeDefinition() == typeof(List<>));
		}

		static bool IsEngine(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsEngine(type) || Serialized(f)) yield return f;
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray
				&& t.GetConstructor(Type.EmptyTypes) != null;
		}

		// As Unity's serializer: an array, List or [Serializable] class field is never left null.
		internal static void InitSerialized(object obj, int depth = 0)
		{
			if (depth > 7 || IsEngine(obj.GetType())) return;
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(obj);
				if (v == null && t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
				else if (v == null && t.IsGenericType) v = Activator.CreateInstance(t);
				else if (v == null && IsSerializableClass(t)) InitSerialized(v = Activator.CreateInstance(t), depth + 1);
				var a = v as Array;
				if (a != null && IsSerializableClass(t.GetElementType()))
					for (int i = 0; i < a.Length; i++)
						if (a.GetValue(i) == null) { object e = Activator.CreateInstance(t.GetElementType()); InitSerialized(e, depth + 1); a.SetValue(e, i); }
				f.SetValue(obj, v);
			}
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			bool wasBuilding = building;
			building = true;
			GameObject copy;
			try
			{
				copy = CopyTree(source, map);
				foreach (KeyValuePair<Object, Object> kv in map.ToList())
					if (kv.Key is Component && !(kv.Key is Transform))
						foreach (FieldInfo f in Fields(kv.Key.GetType()))
							f.SetValue(kv.Value, CopyValue(f.GetValue(kv.Key), map));
			}
			finally { building = wasBuilding; }
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (!building && copy.activeInHierarchy) Awaken(copy);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag };
			go.self = source.self;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localEulerAngles = source.transform.localEulerAngles;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = go;
				if (n is Behaviour) ((Behaviour)n).on = ((Behaviour)c).on;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object) return map.TryGetValue((Object)v, out mapped) ? mapped : v;
			var a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			var list = v as IList;
			if (list != null && v.GetType().IsGenericType)
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) n.Add(CopyValue(e, map));
				return n;
			}
			if (!IsSerializableClass(v.GetType())) return v;
			object copy = Activator.CreateInstance(v.GetType());
			foreach (FieldInfo f in Fields(v.GetType())) f.SetValue(copy, CopyValue(f.GetValue(v), map));
			return copy;
		}
	}
}
