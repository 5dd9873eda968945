// Stand-in for the Unity engine: the host's side. It runs frames (Start, Update, agents, Invoke,
// coroutines, LateUpdate, delayed Destroy, scene loads), feeds keys and loads the scenes that the
// host registers by name. Written for the game's scripts; it is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer { public MonoBehaviour owner; public string method; public double due; public float repeat; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Timer> invokes = new List<Timer>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<(Object obj, double due)> pendingDestroys = new List<(Object, double)>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
		internal static double now, realNow;
		internal static int frame;
		static string nextScene;
		static List<AsyncOperation> loads = new List<AsyncOperation>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The scene builders, by scene name; their order gives the build index.</summary>
		public static List<(string name, Action build)> Scenes = new List<(string, Action)>();
		public static string Scene { get; internal set; }
		public static IEnumerable<GameObject> Objects => objects;

		public static void Register(string name, Action build) => Scenes.Add((name, build));

		/// <summary>Presses key for the next frame only.</summary>
		public static void Press(KeyCode key) => keysNext.Add(key);

		/// <summary>Runs frames of step seconds (real time) until seconds have passed.</summary>
		public static void Run(float seconds, float step = 0.05f)
		{
			for (double t = 0; t < seconds - 1e-6; t += step) Frame(step);
		}

		/// <summary>Loads a scene at once, as at the end of a frame.</summary>
		public static void Load(string name) { nextScene = name; LoadPending(); }

		/// <summary>Drops every object, timer, pref and key, and sets time back to 0.</summary>
		public static void Reset()
		{
			foreach (var g in objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
			objects.Clear(); invokes.Clear(); routines.Clear(); pendingDestroys.Clear(); keysDown.Clear(); keysNext.Clear(); loads.Clear();
			now = 0; realNow = 0; frame = 0; Time.timeScale = 1; Time.deltaTime = 0; nextScene = null; Scene = null;
			PlayerPrefs.DeleteAll(); Random.InitState(1); RenderSettings.skybox = null;
		}

		public static void Frame(float seconds)
		{
			frame++;
			keysDown = keysNext; keysNext = new HashSet<KeyCode>();
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			realNow += seconds;
			var live = Live();
			foreach (var m in live.OfType<MonoBehaviour>())
				if (!m.started && Running(m)) { m.started = true; Send(m, "Start"); }
			foreach (var m in live.OfType<MonoBehaviour>()) if (m.started && Running(m)) Send(m, "Update");
			foreach (var b in live) if (Running(b)) b.Step();
			for (var t = NextTimer(); t != null; t = NextTimer())
			{
				if (t.repeat > 0) t.due += t.repeat; else invokes.Remove(t);
				if (t.owner) Send(t.owner, t.method); else invokes.Remove(t);
			}
			foreach (var r in routines.ToList())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frame && (r.wait is WaitForSeconds w ? now >= r.since + w.seconds - 1e-6 : r.wait is WaitForSecondsRealtime rt ? realNow >= rt.due - 1e-6 : !(r.wait is AsyncOperation a) || a.isDone)) Advance(r);
			}
			foreach (var m in Live().OfType<MonoBehaviour>()) if (m.started && Running(m)) Send(m, "LateUpdate");
			foreach (var d in pendingDestroys.Where(d => d.due <= now + 1e-6).ToList())
			{
				pendingDestroys.Remove(d);
				if (d.obj) Kill((GameObject)d.obj);
			}
			LoadPending();
		}

		static List<Behaviour> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.enabled).ToList();
		static bool Running(Behaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;
		static Timer NextTimer() => invokes.Where(t => t.due <= now + 1e-6).OrderBy(t => t.due).FirstOrDefault();

		internal static void LoadPending()
		{
			if (nextScene == null) return;
			string name = nextScene;
			nextScene = null;
			foreach (var g in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Kill(g);
			Scene = name;
			// Async loads finish in one step here, at the next scene change, where Unity's
			// progress over several frames.
			foreach (var op in loads) op.isDone = true;
			loads.Clear();
			var scene = Scenes.FirstOrDefault(s => s.name == name);
			// An unregistered name still unloads the old scene in this stub and only logs; Unity
			// refuses a scene missing from the build and keeps the current one.
			if (scene.build != null) scene.build(); else Debug.Log("Scene '" + name + "' is not registered");
		}

		internal static void LoadLevel(string name) => nextScene = name;

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation();
			loads.Add(op);
			nextScene = name;
			return op;
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour m)) return;
			if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
			if (m && m.enabled && m.gameObject.activeInHierarchy) Send(m, "OnEnable");
		}

		internal static void Disable(MonoBehaviour m)
		{
			Send(m, "OnDisable");
			routines.RemoveAll(r => r.owner == m);
		}

		static void Kill(GameObject root)
		{
			foreach (var t in root.transform.Tree().ToList())
			{
				var g = t.gameObject;
				foreach (var m in g.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
				{
					if (m.enabled && g.activeInHierarchy) Send(m, "OnDisable");
					Send(m, "OnDestroy");
				}
				foreach (var c in g.components) c.destroyed = true;
				g.destroyed = true;
				objects.Remove(g);
			}
			root.transform.parent?.children.Remove(root.transform);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name);
			return methods[(type, name)] = found;
		}

		/// <summary>Calls a message by name; a missing one is skipped and an exception is logged, as Unity does.</summary>
		internal static void Send(MonoBehaviour m, string name)
		{
			var method = Method(m.GetType(), name);
			if (method == null) return;
			try
			{
				if (method.Invoke(m, null) is IEnumerator routine) Run(m, name, routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.Log("Exception in " + m.GetType().Name + "." + name + ": " + e.InnerException);
			}
		}

		internal static Coroutine Run(MonoBehaviour owner, string method, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, method = method, routine = routine };
			routines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.Log("Exception in coroutine " + c.method + ": " + e); more = false; }
			if (!more) { routines.Remove(c); return; }
			c.wait = c.routine.Current;
			c.frame = frame;
			c.since = now;
		}

		/// <summary>Instantiate: copies the object with its children and components; references
		/// inside the copy point at the copies.</summary>
		internal static GameObject Copy(GameObject original, Vector3? position = null, Quaternion? rotation = null)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Clone(original, null, map);
			copy.transform.position = position ?? original.transform.position;
			copy.transform.rotation = rotation ?? original.transform.rotation;
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
						else if (f.GetValue(c) is Object[] list && list.Any(x => x != null && map.ContainsKey(x)))
						{
							var fresh = (Object[])list.Clone();
							for (int i = 0; i < fresh.Length; i++) if (fresh[i] != null && map.TryGetValue(fresh[i], out var x)) fresh[i] = x;
							f.SetValue(c, fresh);
						}
					}
			copy.active = false;
			copy.SetActive(original.active);
			return copy;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = g;
			map[original.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			foreach (var c in original.components.Where(c => !(c is Transform)))
			{
				var copy = (Component)c.Copy();
				copy.gameObject = g;
				if (copy is MonoBehaviour m) { m.awoken = false; m.started = false; }
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (var child in original.transform.children.ToList()) Clone(child.gameObject, g.transform, map);
			return g;
		}
	}

	public static class Time
	{
		public static float time => (float)Engine.now;
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
	}

	/// <summary>
	/// Only F and Escape exist in this stub; Unity's KeyCode holds every key.
	/// </summary>
	public enum KeyCode { F, Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
		/// <summary>
		/// Keys are never held in this stub, so GetKey is true only on the frame of a press;
		/// Unity's GetKey stays true on every frame a key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) => Engine.keysDown.Contains(key);
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to standard error in this stub rather than to Unity's console.
		/// </summary>
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live only in memory in this stub and Reset clears them; Unity saves them to disk
		/// between runs.
		/// </summary>
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
	}

	public static class Application
	{
		public static void LoadLevel(string name) => Engine.LoadLevel(name);
		public static void LoadLevel(int index) => Engine.LoadLevel(Engine.Scenes[index].name);
		public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadLevelAsync(name);
		public static int loadedLevel => Engine.Scenes.FindIndex(s => s.name == Engine.Scene);
		public static string loadedLevelName => Engine.Scene;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string name) => Engine.LoadLevel(name);
	}
}
