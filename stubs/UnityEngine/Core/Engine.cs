// Stand-in for the Unity engine: the host side (frame loop, message dispatch, coroutines, scenes, input feed).
//
// Host API (static class UnityEngine.Engine):
//   Frame(float seconds)        runs one frame: clocks advance (deltaTime = seconds * timeScale; unscaled clocks and
//                               realtimeSinceStartup by seconds; frameCount + 1), pending Starts, FixedUpdate steps
//                               (Time.fixedDeltaTime of scaled time each, as many as fit), Update, coroutines, Invoke
//                               timers, LateUpdate, WaitForEndOfFrame, destroys, scene loads; then Input's per-frame
//                               state moves on (see below).
//   AddScene(name, build)       registers a scene builder; its index in order of adding is Application.loadedLevel.
//                               Application.LoadLevel(name) destroys every object but DontDestroyOnLoad ones, sets
//                               loadedLevelName and runs the builder: at once when called outside a frame, at the end
//                               of the frame inside one. LoadLevelAsync(name) loads at the end of the next frame to
//                               start after the call, then its isDone is true. An unknown name logs an error.
//   Reset()                     destroys every object, clears scenes, timers, coroutines, clocks (timeScale 1), input,
//                               the PlayerPrefs cache, Screen size, loadedLevelName (""), then raises onReset.
//   PressKey(KeyCode)           holds a key: GetKey true until released, GetKeyDown (and anyKeyDown) true until the end
//                               of the next frame. ReleaseKey(KeyCode): GetKeyUp true until the end of the next frame.
//   SetInputString(string)      Input.inputString until the end of the next frame.
//   Later(Action)               (stand-ins only) runs the action after Update in the next frame, as a vendor's result
//                               that comes back while the host's frames go on.
//   SetTouches(params Touch[])  Input.touches from now on; after each frame Began/Moved touches become Stationary and
//                               Ended/Canceled ones are dropped.
// Exceptions thrown by messages, coroutines and Invoke are caught and logged with Debug.LogException, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float at; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroys = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly List<(int frame, Action action)> later = new List<(int, Action)>();
		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static string pendingLoad;
		static bool inFrame;
		internal static bool drawing;
		static double fixedTime;

		public static event Action onReset;

		public static void Frame(float seconds)
		{
			inFrame = true;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime_ = seconds * Time.timeScale;
			Time.time += Time.deltaTime_;
			Time.unscaledTime += seconds;
			Time.realtimeSinceStartup += seconds;
			Time.frameCount++;
			for (int i = 0; i < 100 && Each("Start", c => !c.started_, c => c.started_ = true); i++) { }
			for (fixedTime += Time.deltaTime_; fixedTime >= Time.fixedDeltaTime - 1e-5; fixedTime -= Time.fixedDeltaTime)
			{
				Time.inFixed = true;
				Each("FixedUpdate", c => c.started_, null);
				Time.inFixed = false;
			}
			Each("Update", c => c.started_, null);
			Resume(0);
			foreach (var l in later.Where(l => l.frame < Time.frameCount).ToList())
			{
				later.Remove(l);
				try { l.action(); } catch (Exception x) { Debug.LogException(x); }
			}
			foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
			{
				if (!invokes.Remove(i)) continue;
				if (!Send(i.owner, i.method)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
			}
			Each("LateUpdate", c => c.started_, null);
			drawing = true;
			Resume(1);
			drawing = false;
			var due = destroys.ToArray();
			destroys.Clear();
			foreach (var d in due) Object.DestroyImmediate(d);
			if (pendingLoad != null) { var s = pendingLoad; pendingLoad = null; Load(s); }
			foreach (var op in loads.Where(o => o.frame < Time.frameCount).ToList()) { loads.Remove(op); Load(op.scene); op.isDone = true; }
			inFrame = false;
			Input.EndFrame();
		}

		// Sends a message to every live component matching the filter; says whether any matched.
		static bool Each(string message, Func<Component, bool> filter, Action<Component> before)
		{
			bool any = false;
			foreach (var g in objects.ToArray())
				foreach (var c in g.components.ToArray())
					if (c.live_ && !c.destroyed_ && filter(c))
					{
						any = true;
						before?.Invoke(c);
						Send(c, message);
					}
			return any;
		}

		public static void AddScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneNames.Add(name);
			scenes[name] = build;
		}

		internal static void LoadLevel(string name)
		{
			if (inFrame) pendingLoad = name; else Load(name);
		}

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation { scene = name, frame = Time.frameCount };
			loads.Add(op);
			return op;
		}

		static void Load(string name)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			Unload(g => !g.keep);
			Application.loadedLevelName = name;
			Application.loadedLevel = sceneNames.IndexOf(name);
			scenes[name]();
		}

		// As a scene unloads, every object is disabled before any is destroyed.
		static void Unload(Func<GameObject, bool> which)
		{
			var roots = objects.Where(g => g.transform.parent == null && which(g)).ToList();
			foreach (var g in roots) if (g.activeInHierarchy) g.Activate(false);
			foreach (var g in roots) g.Kill();
		}

		public static void Reset()
		{
			Unload(g => true);
			objects.Clear(); destroys.Clear(); coroutines.Clear(); invokes.Clear(); loads.Clear(); later.Clear(); sceneNames.Clear(); scenes.Clear();
			pendingLoad = null;
			inFrame = false;
			fixedTime = 0;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.prefs = null;
			Screen.width = 1280; Screen.height = 720;
			Application.loadedLevelName = "";
			Application.loadedLevel = 0;
			onReset?.Invoke();
		}

		internal static void Later(Action action) { later.Add((Time.frameCount, action)); }
		public static void PressKey(KeyCode key) { if (Input.held.Add(key)) Input.down.Add(key); }
		public static void ReleaseKey(KeyCode key) { if (Input.held.Remove(key)) Input.up.Add(key); }
		public static void SetInputString(string text) { Input.inputString = text ?? ""; }
		public static void SetTouches(params Touch[] touches) { Input.touches = touches ?? new Touch[0]; }

		// Finds a method by name on the type or its bases, whatever its access, preferring one parameter when withValue.
		internal static MethodInfo Method(Type type, string name, bool withValue)
		{
			if (methods.TryGetValue((type, name, withValue), out var m)) return m;
			MethodInfo none = null, one = null;
			for (var t = type; t != null; t = t.BaseType)
				foreach (var x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (x.Name == name)
					{
						int n = x.GetParameters().Length;
						if (n == 0) none = none ?? x;
						else if (n == 1) one = one ?? x;
					}
			return methods[(type, name, withValue)] = withValue ? one ?? none : none ?? one;
		}

		// Calls a message on a component; a returned IEnumerator runs as a coroutine; exceptions are logged.
		internal static bool Send(Component c, string name, object value = null)
		{
			var m = Method(c.GetType(), name, value != null);
			if (m == null) return false;
			try
			{
				var p = m.GetParameters();
				if (p.Length == 1 && value != null && !p[0].ParameterType.IsInstanceOfType(value) && value is IConvertible)
					value = Convert.ChangeType(value, p[0].ParameterType);
				if (m.Invoke(c, p.Length == 0 ? null : new[] { value }) is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException x) { Debug.LogException(x.InnerException); }
			catch (Exception x) { Debug.LogException(x); }
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception x) { Debug.LogException(x); more = false; }
			if (!more || c.done)
			{
				c.done = true;
				coroutines.Remove(c);
				foreach (var p in coroutines.FindAll(p => p.wait == c && p.frame < Time.frameCount)) Step(p);
				return;
			}
			var y = c.routine.Current;
			c.frame = Time.frameCount;
			if (y is IEnumerator e) y = StartCoroutine(c.owner, e);
			if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
			c.wait = y;
		}

		// Phase 0: after Update; 1: end of frame.
		static void Resume(int phase)
		{
			foreach (var c in coroutines.Where(c => Ready(c, phase)).ToList())
				if (!c.done && c.owner && c.owner.gameObject.activeInHierarchy) Step(c);
		}

		static bool Ready(Coroutine c, int phase)
		{
			if (c.wait is WaitForEndOfFrame) return phase == 1;
			if (phase != 0 || c.frame >= Time.frameCount) return false;
			if (c.wait is WaitForSeconds) return Time.time >= c.until;
			if (c.wait is Coroutine k) return k.done;
			if (c.wait is AsyncOperation a) return a.isDone;
			return true;
		}

		internal static void StopCoroutines(Predicate<Coroutine> match)
		{
			foreach (var c in coroutines.FindAll(match)) c.done = true;
			coroutines.RemoveAll(match);
		}

		internal static void Forget(Component c)
		{
			if (!(c is MonoBehaviour m)) return;
			StopCoroutines(k => ReferenceEquals(k.owner, m));
			invokes.RemoveAll(i => ReferenceEquals(i.owner, m));
		}
	}
}
