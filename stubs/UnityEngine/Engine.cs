// The host's side of the engine stand-in: scene loading and the lifecycle (Awake, OnEnable, Start, Update, OnGUI,
// OnDisable), frames, Invoke timers, coroutines, Instantiate and deferred Destroy. Not a Unity API: the player
// (the start) and the tests drive the games through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives the scripts on a fixed clock, unlike Unity. Each Frame call advances time by exactly
	/// one thirtieth of a second, however much real time passes, and the host or a test decides
	/// when frames run. Every lifecycle call runs on the calling thread and is found by name
	/// through reflection. An exception thrown in one is added to Errors and written to Out, and
	/// the frame goes on.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static string CurrentScene;
		public static TextWriter Out = Console.Out;
		public static readonly List<Exception> Errors = new List<Exception>();
		static int frameCount;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Timer> timers = new List<Timer>();
		static List<Coroutine> routines = new List<Coroutine>();
		static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		static string pendingLevel;
		static bool loading;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal sealed class Timer { public MonoBehaviour owner; public string method; public double due; public float repeat; }

		public static void Seed(int seed) { Random.rng = new System.Random(seed); }
		internal static void Report(string line) { Out.WriteLine(line); }

		// ---- scenes ----
		internal static void Register(GameObject go) { objects.Add(go); }

		/// <summary>Marks an object as a prefab: kept out of the scene, only cloned by Instantiate.</summary>
		public static T Prefab<T>(T obj) where T : Object
		{
			GameObject go = obj as GameObject ?? ((Component)(Object)obj).gameObject;
			go.prefab = true;
			return obj;
		}

		/// <summary>Destroys every object and builds the named scene, then sends Awake and OnEnable.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToList()) Kill(go);
			objects.Clear(); timers.Clear(); routines.Clear(); destroys.Clear();
			pendingLevel = null;
			CurrentScene = name;
			loading = true;
			try { Scenes[name](); }
			finally { loading = false; }
			Refresh(objects.SelectMany(o => o.components).ToList());
		}

		static bool Live(Component c) { return !c.destroyed && !c.gameObject.root.prefab && c.gameObject.activeInHierarchy; }

		/// <summary>Awake for newly live components, then OnEnable or OnDisable where the state changed.</summary>
		internal static void Refresh(IList<Component> comps)
		{
			if (loading) return;
			foreach (Component c in comps)
				if (!c.awoken && Live(c)) { c.awoken = true; Call(c, "Awake"); }
			foreach (Component c in comps)
			{
				bool on = c.awoken && Live(c) && (!(c is Behaviour b) || b.enabled);
				if (on == c.enabledState) continue;
				c.enabledState = on;
				Call(c, on ? "OnEnable" : "OnDisable");
			}
		}

		// ---- objects ----
		public static GameObject Find(string name)
		{
			var named = objects.Where(o => o.name == name && !o.destroyed && !o.root.prefab).ToList();
			return named.FirstOrDefault(o => o.activeInHierarchy) ?? named.FirstOrDefault();
		}
		public static IEnumerable<GameObject> Roots { get { return objects.Where(o => o.transform.parent == null && !o.destroyed && !o.prefab); } }

		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject clone = Clone(src, null, map);
			clone.name = src.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			var comps = new List<Component>();
			foreach (var pair in map)
			{
				if (!(pair.Value is Component c)) continue;
				comps.Add(c);
				CopyFields(pair.Key, c, map);
			}
			Refresh(comps);
			return map[original];
		}

		static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name) { tag = src.tag, activeField = src.activeField };
			if (src.transform is RectTransform srt)
			{
				RectTransform rt = go.AddComponent<RectTransform>();
				rt.anchoredPosition = srt.anchoredPosition; rt.sizeDelta = srt.sizeDelta;
			}
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.rotation = src.transform.rotation;
			if (parent != null) go.transform.SetParent(parent, false);
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components.Skip(1)) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in src.transform.children) Clone(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Object from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					f.SetValue(to, v);
				}
			}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null)) return;
			destroys.Add(new KeyValuePair<Object, double>(obj, Time.timeAsDouble + t));
		}

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			List<Component> comps = go != null ? go.transform.Subtree().SelectMany(x => x.gameObject.components).ToList() : new List<Component> { (Component)obj };
			StopCoroutines(comps);
			foreach (Component c in comps)
				if (c.enabledState) { c.enabledState = false; Call(c, "OnDisable"); }
			foreach (Component c in comps)
			{
				c.destroyed = true;
				timers.RemoveAll(x => x.owner == c);
			}
			if (go == null) { ((Component)obj).gameObject.components.Remove((Component)obj); return; }
			foreach (Transform x in go.transform.Subtree()) { x.gameObject.destroyed = true; objects.Remove(x.gameObject); }
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		// ---- reflection calls ----
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = m;
		}

		static void Call(Component c, string name) { if (FindMethod(c.GetType(), name) != null) CallMethod(c, name, null); }

		/// <summary>Calls a method by name (private too); a method with no parameter is called without the argument.</summary>
		internal static object CallMethod(Component c, string name, object arg)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null)
			{
				Debug.Log("Trying to call method " + c.GetType().Name + "." + name + " which does not exist");
				return null;
			}
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args[0] = arg == null || pt.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, pt, System.Globalization.CultureInfo.InvariantCulture);
				if (args[0] == null && pt.IsValueType) args[0] = Activator.CreateInstance(pt);
			}
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e)
			{
				Fail(e.InnerException);
				return null;
			}
		}

		static void Fail(Exception e)
		{
			Errors.Add(e);
			Report(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- timers and coroutines ----
		internal static void AddTimer(MonoBehaviour owner, string method, float delay, float repeat)
		{
			timers.Add(new Timer { owner = owner, method = method, due = Time.timeAsDouble + delay, repeat = repeat });
		}
		internal static void CancelTimers(MonoBehaviour owner, string method)
		{
			timers.RemoveAll(t => t.owner == owner && (method == null || t.method == method));
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner, routine = routine };
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return co;
			}
			if (Step(co)) routines.Add(co);
			return co;
		}

		static bool Step(Coroutine co)
		{
			try { return co.routine.MoveNext(); }
			catch (Exception e) { Fail(e); return false; }
		}

		internal static void StopCoroutines(IList<Component> comps)
		{
			routines.RemoveAll(r => comps.Contains(r.owner));
		}

		// ---- frames ----
		/// <summary>Runs one frame: Start, Update, coroutines, Invoke timers, OnGUI, then deferred Destroy and LoadLevel.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.timeAsDouble = frameCount * (double)FrameTime;
			Input.BeginFrame();
			List<Behaviour> live = Behaviours();
			Starts(live);
			foreach (Behaviour b in live)
				if (b.started && b.enabledState && !b.destroyed) Call(b, "Update");
			foreach (Coroutine co in routines.ToList())
			{
				if (!routines.Contains(co)) continue;
				// A coroutine that yields a WWW blocks the whole frame here, for up to 30 seconds,
				// until the download ends; Unity keeps running frames and resumes the coroutine
				// once the download is done.
				if (co.routine.Current is WWW www) www.Wait();
				if (!Step(co)) routines.Remove(co);
			}
			foreach (Timer t in timers.Where(x => x.due <= Time.timeAsDouble + 1e-6).OrderBy(x => x.due).ToList())
			{
				if (!timers.Contains(t)) continue;
				if (t.repeat < 0) timers.Remove(t); else t.due += Math.Max(t.repeat, FrameTime);
				CallMethod(t.owner, t.method, null);
			}
			foreach (Behaviour b in Behaviours())
			{
				if (!b.started || !b.enabledState || FindMethod(b.GetType(), "OnGUI") == null) continue;
				Event.current = Input.GuiEvent();
				Call(b, "OnGUI");
			}
			foreach (var d in destroys.Where(x => x.Value <= Time.timeAsDouble + 1e-6).ToList()) { destroys.Remove(d); Kill(d.Key); }
			Input.EndFrame();
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				// The new scene's Start runs before the next frame's input, as in Unity.
				if (Scenes.ContainsKey(level)) { LoadScene(level); Starts(Behaviours()); }
				else Report("[LoadLevel] " + level + " (a scene of the main app, not in this build)");
			}
		}

		public static void Frames(float seconds)
		{
			int n = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < n; i++) Frame();
		}

		/// <summary>Start for the live components that have not had it, and for those that a Start activates.</summary>
		static void Starts(List<Behaviour> live)
		{
			while (live.Count > 0)
			{
				List<Behaviour> fresh = live.Where(b => !b.started && b.enabledState).ToList();
				foreach (Behaviour b in fresh)
					if (!b.started && b.enabledState) { b.started = true; Call(b, "Start"); }
				live = fresh.Count > 0 ? Behaviours() : fresh;
			}
		}

		static List<Behaviour> Behaviours()
		{
			return objects.ToList().SelectMany(o => o.components).OfType<Behaviour>().Where(b => b.enabledState).ToList();
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }
	}

	public static class Time
	{
		internal static double timeAsDouble;
		/// <summary>
		/// time is the frame count times one thirtieth of a second, and deltaTime is always that
		/// thirtieth, unlike Unity, where both follow real elapsed time.
		/// </summary>
		public static float time { get { return (float)timeAsDouble; } }
		public static float deltaTime { get { return Engine.FrameTime; } }
	}
}
