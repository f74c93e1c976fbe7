// Stand-in for Unity's player loop: object registry, life-cycle messages, coroutines, destroy queue, scene loads (host-facing).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> live = new List<Component>();
		static readonly Dictionary<Type, List<Component>> byType = new Dictionary<Type, List<Component>>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Component> deferred = new List<Component>();
		internal static int deferDepth, assetDepth;
		internal static AsyncOperation pendingLoad;
		static int tick;
		internal static bool inFrame;

		public static bool QuitRequested { get; internal set; }

		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - 1E-4f && !QuitRequested; t += 0.02f) Frame();
		}

		public static void Frame()
		{
			inFrame = true;
			try { RunFrame(); }
			finally { inFrame = false; }
		}
		static void RunFrame()
		{
			Time.frameCount++;
			// Every frame advances game time by a fixed 0.02 s scaled by timeScale, and
			// realtimeSinceStartup by a fixed 0.02 s, where Unity measures the real length of each
			// frame and reads the real clock.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += 0.02f;
			Input.NextFrame();
			// FixedUpdate runs exactly once per frame here, whereas Unity may run it zero or
			// several times per frame depending on its fixed time step.
			Phase("FixedUpdate");
			Protect(() => Physics.Simulate(Time.deltaTime));
			Phase("Start", true);
			Phase("Update");
			tick++;
			Resume(false);
			Phase("LateUpdate");
			tick++;
			Resume(true);
			for (bool any = true; any;)
			{
				any = false;
				foreach (var kv in destroyQueue.ToArray())
					if (kv.Value <= Time.time + 1E-5f) { destroyQueue.Remove(kv); DestroyNow(kv.Key); any = true; }
			}
			if (pendingLoad != null && pendingLoad.frame < Time.frameCount) LoadNow();
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) if (go.transform.parentT == null) Protect(() => DestroyNow(go));
			objects.Clear(); live.Clear(); byType.Clear(); destroyQueue.Clear(); routines.Clear(); deferred.Clear();
			deferDepth = assetDepth = 0;
			pendingLoad = null;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			Random.Reset();
			PlayerPrefs.prefs = null;
			Application.loadedLevelName = "";
			Application.loadedLevel = -1;
		}

		static void Phase(string message, bool start = false)
		{
			foreach (Component c in live.ToArray())
			{
				Handler h = FindMethod(c.GetType(), message, null);
				if (h == null && !start || c.destroyed || !c.awoken || c.started == start || !c.isEnabled || !c.go.activeInHierarchy) continue;
				c.started = true;
				if (h != null) Call(c, h, null);
			}
		}

		internal static void Protect(Action a)
		{
			try { a(); }
			catch (Exception e) { Log(e); }
		}
		static void Log(Exception e) { Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e); }

		// ---- registry ----
		internal static void Register(GameObject go)
		{
			if (assetDepth > 0) return;
			go.registered = true;
			objects.Add(go);
			foreach (Component c in go.components) AddLive(c);
			if (go.activeInHierarchy) foreach (Component c in go.components.ToArray()) Wake(c);
		}
		internal static void AddLive(Component c) { live.Add(c); byType.Clear(); }
		internal static List<Component> OfType(Type t)
		{
			if (!byType.TryGetValue(t, out var l)) byType[t] = l = live.FindAll(t.IsInstanceOfType);
			return l;
		}

		// ---- life cycle ----
		internal static void Deferred(Action a)
		{
			int mark = deferred.Count;
			deferDepth++;
			try { a(); }
			finally
			{
				if (--deferDepth == 0)
				{
					Component[] batch = deferred.GetRange(mark, deferred.Count - mark).ToArray();
					deferred.RemoveRange(mark, batch.Length);
					foreach (Component c in batch) if (!c.destroyed && c.go.activeInHierarchy) Wake(c);
				}
			}
		}
		internal static void Wake(Component c)
		{
			if (deferDepth > 0) { if (!deferred.Contains(c)) deferred.Add(c); return; }
			if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			if (!c.enabledSent && c.isEnabled && !c.destroyed && c.go.activeInHierarchy) { c.enabledSent = true; Send(c, "OnEnable"); }
		}
		internal static void Disable(Component c)
		{
			if (c.enabledSent) { c.enabledSent = false; Send(c, "OnDisable"); }
		}
		internal static void ActiveChanged(GameObject go, bool on)
		{
			if (!go.live) return;
			if (on)
			{
				foreach (Component c in go.components.ToArray()) if (go.activeInHierarchy) Wake(c);
				foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.activeSelfFlag) ActiveChanged(t.gameObject, true);
			}
			else
			{
				foreach (Component c in go.components.ToArray())
				{
					Disable(c);
					if (c is MonoBehaviour m) StopCoroutines(m, null);
				}
				foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.activeSelfFlag) ActiveChanged(t.gameObject, false);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				var all = new List<GameObject>();
				Collect(go.transform, all);
				if (go.live && go.activeInHierarchy) ActiveChanged(go, false);
				foreach (GameObject g in all)
					foreach (Component c in g.components.ToArray()) if (c.awoken && g.live) { c.awoken = false; Send(c, "OnDestroy"); }
				foreach (GameObject g in all)
				{
					foreach (Component c in g.components) { c.destroyed = true; StopAll(c); live.Remove(c); }
					g.destroyed = true;
					objects.Remove(g);
				}
				go.transform.parentT?.children.Remove(go.transform);
				byType.Clear();
			}
			else if (o is Component c)
			{
				if (c is Transform) { DestroyNow(c.go); return; }
				if (c.go.live)
				{
					Disable(c);
					if (c.awoken) Send(c, "OnDestroy");
				}
				c.destroyed = true;
				StopAll(c);
				c.go.components.Remove(c);
				live.Remove(c);
				byType.Clear();
			}
			else o.destroyed = true;
		}
		static void Collect(Transform t, List<GameObject> all) { all.Add(t.gameObject); foreach (Transform c in t.children) Collect(c, all); }
		static void StopAll(Component c) { if (c is MonoBehaviour m) StopCoroutines(m, null); }

		// ---- messages ----
		internal sealed class Handler { internal MethodInfo m; internal Type arg; internal Func<Component, object> call; }
		static readonly Dictionary<(Type, string), Handler[]> handlers = new Dictionary<(Type, string), Handler[]>();
		static Handler[] Handlers(Type type, string name)
		{
			if (handlers.TryGetValue((type, name), out var r)) return r;
			var l = new List<Handler>();
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					ParameterInfo[] p = m.GetParameters();
					if (m.Name != name || p.Length > 1 || m.IsGenericMethodDefinition) continue;
					var h = new Handler { m = m, arg = p.Length == 1 ? p[0].ParameterType : null };
					if (h.arg == null)
					{
						var c = Expression.Parameter(typeof(Component));
						Expression call = Expression.Call(Expression.Convert(c, t), m);
						call = m.ReturnType == typeof(void) ? Expression.Block(typeof(object), call, Expression.Constant(null)) : Expression.Convert(call, typeof(object));
						h.call = Expression.Lambda<Func<Component, object>>(call, c).Compile();
					}
					l.Add(h);
				}
			return handlers[(type, name)] = l.ToArray();
		}
		internal static Handler FindMethod(Type type, string name, object value)
		{
			Handler zero = null, one = null;
			foreach (Handler h in Handlers(type, name))
				if (h.arg == null) zero = zero ?? h;
				else if (one == null && (value == null || h.arg.IsInstanceOfType(value))) one = h;
			return value != null ? one ?? zero : zero ?? one;
		}
		internal static bool Send(Component c, string name, object value = null)
		{
			Handler h = FindMethod(c.GetType(), name, value);
			if (h == null) return false;
			Call(c, h, value);
			return true;
		}
		static void Call(Component c, Handler h, object value)
		{
			try
			{
				object r = h.arg == null ? h.call(c) : h.m.Invoke(c, new[] { value ?? (h.arg.IsValueType ? Activator.CreateInstance(h.arg) : null) });
				if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, null);
			}
			catch (Exception e) { Log(e); }
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e, string name)
		{
			if (!owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = e, name = name };
			routines.Add(co);
			Step(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in routines.ToArray()) if (co.owner == (object)owner && (name == null || co.name == name)) { co.done = true; routines.Remove(co); }
		}
		static void Step(Coroutine co)
		{
			if (co.done) return;
			bool more = false;
			Protect(() => more = co.routine.MoveNext());
			if (co.done) return;
			if (!more)
			{
				co.done = true;
				routines.Remove(co);
				foreach (Coroutine w in co.waiters) if (w.wait == co) Step(w);
				return;
			}
			object y = co.routine.Current;
			co.wait = y; co.frame = Time.frameCount; co.tick = tick;
			if (y is WaitForSeconds s) co.until = Time.time + s.seconds;
			else if (y is IEnumerator ie)
			{
				Coroutine child = new Coroutine { owner = co.owner, routine = ie, name = co.name };
				routines.Add(child);
				co.wait = child;
				child.waiters.Add(co);
				Step(child);
			}
			else if (y is Coroutine c && !c.done) c.waiters.Add(co);
		}
		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine co in routines.ToArray())
			{
				if (co.done) continue;
				object w = co.wait;
				bool go;
				if (w is WaitForEndOfFrame) go = endOfFrame && co.tick < tick;
				else if (endOfFrame || co.frame >= Time.frameCount) go = false;
				else if (w is WaitForSeconds) go = Time.time >= co.until - 1E-5f;
				else if (w is Coroutine c) go = c.done;
				else if (w is AsyncOperation a) go = a.isDone;
				else go = true;
				if (go) Step(co);
			}
		}
		// ---- scenes ----
		internal static void LoadNow()
		{
			AsyncOperation op = pendingLoad;
			pendingLoad = null;
			foreach (GameObject go in objects.ToArray()) if (go.transform.parentT == null && !go.keep && !go.destroyed) Protect(() => DestroyNow(go));
			Application.loadedLevelName = op.scene;
			Application.loadedLevel = Application.sceneNames.IndexOf(op.scene);
			Deferred(() => Protect(Application.scenes[op.scene]));
			op.isDone = true;
			op.progress = 1f;
		}
	}
}
