// Stand-in for the Unity engine (not available here): the player loop a host drives. Not part of Unity's API:
// the host loads scenes through it, steps frames and reads what happened.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<Action, float>> later = new List<KeyValuePair<Action, float>>();
		static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		/// <summary>True while the host builds a scene or prefabs: nothing wakes until it is done.</summary>
		public static bool building;
		internal static string pendingLevel;

		/// <summary>Scene names in build order, and the host's loader that builds a scene's objects.</summary>
		public static string[] levels = new string[0];
		public static Action<string> sceneBuilder;
		/// <summary>Assets that Resources.Load returns, by path.</summary>
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		/// <summary>Each clip played, as "name volume", since the host last cleared it.</summary>
		public static readonly List<string> soundLog = new List<string>();
		/// <summary>Messages of exceptions thrown by scripts; the engine logs them and goes on, as Unity does.</summary>
		public static readonly List<string> exceptions = new List<string>();
		public static Action<string> log = s => Console.WriteLine(s);

		internal class Routine
		{
			public MonoBehaviour owner; public string name; public IEnumerator body;
			public float until; public int frame; public Routine waitFor; public bool done;
		}
		internal class Invocation { public MonoBehaviour owner; public string name; public float due, repeat; }

		/// <summary>Registers a prefab: it stays out of the scene and is only a template for Instantiate.</summary>
		public static GameObject Asset(string path, GameObject prefab)
		{
			MarkAsset(prefab);
			assets[path] = prefab;
			return prefab;
		}
		static void MarkAsset(GameObject g)
		{
			g.isAsset = true;
			foreach (Transform c in g.transform) MarkAsset(c.gameObject);
		}

		/// <summary>Unloads the scene's objects, builds the named scene and wakes it.</summary>
		public static void LoadScene(string name)
		{
			foreach (var g in objects.Where(o => !o.isAsset && o.transform.parent == null).ToList()) DestroyNow(g);
			routines.Clear(); invokes.Clear(); destroyQueue.Clear(); later.Clear(); overlaps.Clear();
			pendingLevel = null;
			Application.loadedLevelName = name;
			Application.loadedLevel = Array.IndexOf(levels, name);
			building = true;
			try { sceneBuilder(name); }
			finally { building = false; }
			foreach (var g in objects.Where(o => !o.isAsset && o.transform.parent == null).ToList()) Wake(g);
		}

		/// <summary>Runs one frame of 1/60 s: fixed steps, Update, invokes, coroutines, animations, then destroys and level loads.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			float dt = FrameTime * Time.timeScale;
			float target = Time.time + dt;
			while (Time.fixedTime + Time.fixedDeltaTime <= target + 1e-5f)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				Time.time = Time.fixedTime;
				Time.deltaTime = Time.fixedDeltaTime;
				RunStarts();
				ForEachLive(b => Call(b, "FixedUpdate", null));
				Physics.Step(Time.fixedDeltaTime);
			}
			Time.time = target;
			Time.deltaTime = dt;
			RunStarts();
			ForEachLive(b => Call(b, "Update", null));
			foreach (var i in invokes.ToList())
			{
				if (i.due > Time.time || !invokes.Contains(i) || i.owner.destroyed) continue;
				if (i.repeat >= 0) i.due += i.repeat; else invokes.Remove(i);
				Call(i.owner, i.name, null);
			}
			foreach (var r in routines.ToList())
				if (!r.done && Time.frameCount > r.frame && (r.waitFor == null ? Time.time >= r.until - 1e-5f : r.waitFor.done)) Step(r);
			routines.RemoveAll(r => r.done);
			foreach (var a in objects.Where(o => !o.isAsset && o.activeInHierarchy).Select(o => o.animation).Where(a => a != null && a.enabled).ToList())
				a.Advance(dt);
			foreach (var l in later.Where(l => l.Value <= Time.time).ToList()) { later.Remove(l); l.Key(); }
			foreach (var d in destroyQueue.Where(d => d.Value <= Time.time + 1e-5f).ToList()) { destroyQueue.Remove(d); DestroyNow(d.Key); }
			Input.EndFrame();
			if (pendingLevel != null) LoadScene(pendingLevel);
		}

		/// <summary>Runs an action after the given seconds of game time (used by the service stand-ins to answer later).</summary>
		public static void Later(float seconds, Action action) { later.Add(new KeyValuePair<Action, float>(action, Time.time + seconds)); }

		static void ForEachLive(Action<MonoBehaviour> act)
		{
			foreach (var b in behaviours.ToList())
				if (!b.destroyed && b.started && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.isAsset) act(b);
		}

		static void RunStarts()
		{
			foreach (var b in behaviours.ToList())
				if (!b.destroyed && b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start", null);
				}
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken) return;
			b.awoken = true;
			Call(b, "Awake", null);
		}

		/// <summary>Awakes every behaviour in an active hierarchy that has not been awoken yet.</summary>
		internal static void Wake(GameObject g)
		{
			if (building || g.isAsset || !g.activeInHierarchy) return;
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) if (!b.destroyed) Awake(b);
			var a = g.animation;
			if (a != null) a.AutoPlay();
			foreach (Transform c in g.transform) Wake(c.gameObject);
		}

		internal static void StopRoutines(GameObject g)
		{
			foreach (var r in routines) if (r.owner.gameObject == g || IsChildOf(r.owner.transform, g.transform)) r.done = true;
		}
		static bool IsChildOf(Transform t, Transform p) { for (t = t.parent; t != null; t = t.parent) if (t == p) return true; return false; }

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
		{
			var r = new Routine { owner = owner, body = body, name = name };
			routines.Add(r);
			Step(r);
			return new Coroutine { routine = r };
		}

		static void Step(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { r.done = true; return; }
			object y = r.body.Current;
			r.frame = Time.frameCount;
			r.until = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : float.NegativeInfinity;
			r.waitFor = y is Coroutine ? ((Coroutine)y).routine : null;
		}

		internal static MethodInfo FindMethod(Type t, string name)
		{
			string key = t.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type k = t; k != null && m == null; k = k.BaseType)
				m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[key] = m;
		}

		/// <summary>Calls a message by name, whatever its access; false when the behaviour has no such method.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator) StartRoutine(b, (IEnumerator)r, null);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		internal static void Report(Exception e)
		{
			exceptions.Add(e.GetType().Name + ": " + e.Message);
			log("exception: " + e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim());
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			var g = o as GameObject;
			if (g != null)
			{
				g.destroyed = true;
				foreach (Transform c in g.transform) DestroyNow(c.gameObject);
				foreach (var c in g.components.ToList()) DestroyNow(c);
				g.transform.Detach();
				objects.Remove(g);
				return;
			}
			var comp = o as Component;
			if (comp == null) { o.destroyed = true; return; }
			if (comp is Transform && !comp.gameObject.destroyed)
			{
				DestroyNow(comp.gameObject);
				return;
			}
			comp.destroyed = true;
			comp.gameObject.components.Remove(comp);
			if (comp is MonoBehaviour)
			{
				behaviours.Remove((MonoBehaviour)comp);
				routines.ForEach(r => { if (r.owner == comp) r.done = true; });
				invokes.RemoveAll(i => i.owner == comp);
			}
		}

		internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, isStatic = src.isStatic, layer = src.layer };
			g.activeSelfValue = src.activeSelfValue;
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (var c in src.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform)
				CloneTree(child.gameObject, map).transform.SetParentLocal(g.transform);
			return g;
		}

		/// <summary>Copies a serialized value for a clone: references into the cloned hierarchy point at the clones.</summary>
		internal static object MapValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			var arr = v as Array;
			if (arr != null)
			{
				var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(MapValue(arr.GetValue(i), map), i);
				return copy;
			}
			var list = v as IList;
			if (list != null && v.GetType().IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) copy.Add(MapValue(e, map));
				return copy;
			}
			return v;
		}

		/// <summary>Every live object of the loaded scene, active or not.</summary>
		public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(g => !g.destroyed && !g.isAsset); } }

		internal static bool TrackOverlap(Collider a, Collider b, bool now)
		{
			if (!now) { overlaps.Remove((a, b)); return false; }
			return overlaps.Add((a, b));
		}
	}
}
