// Stand-in for the Unity engine's player loop (not a Unity type): the frame loop a host drives in place of the engine. Runs the script messages (found by reflection, cached per type),
// fixed steps and physics, Invoke timers, deferred Destroy and LoadLevel; exceptions thrown by scripts are logged to stderr and the loop goes on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static bool inFrame;
		static readonly List<Inv> invokes = new List<Inv>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static double now, fixedNow;
		static long seq;

		/// <summary>Exceptions thrown by script messages so far (they are also written to stderr).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		class Inv { public MonoBehaviour target; public string method; public double time; public long seq; }

		/// <summary>Live root GameObjects of the scene (prefabs excluded), in creation order.</summary>
		public static List<GameObject> Objects { get { return all.Where(g => !g.destroyed && !g.asset && g.transform.parent == null).ToList(); } }

		/// <summary>One frame of dt seconds (unscaled): Start, FixedUpdates (0.02 s game time each), Update, due Invokes, LateUpdate, end-of-frame Destroy and LoadLevel.</summary>
		public static void Step(float dt)
		{
			inFrame = true;
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.realtimeSinceStartup += dt;
			float scaled = dt * Time.timeScale;
			double target = now + scaled;
			Pass(null);
			while (Time.fixedDeltaTime > 0f && fixedNow + Time.fixedDeltaTime <= target + 1e-6)
			{
				fixedNow += Time.fixedDeltaTime;
				Time.time = (float)fixedNow;
				Time.deltaTime = Time.fixedDeltaTime;
				Pass("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
			}
			now = target;
			Time.time = (float)now;
			Time.deltaTime = scaled;
			Pass("Update");
			RunInvokes();
			Pass("LateUpdate");
			while (toDestroy.Count > 0)
			{
				Object[] list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in list) Object.DestroyImmediate(o);
			}
			if (Application.pendingLevel >= 0) Application.DoLoad(Application.pendingLevel);
			all.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			colliders.RemoveAll(c => c.destroyed);
			bodies.RemoveAll(b => b.destroyed);
			Input.NextFrame();
			inFrame = false;
		}

		/// <summary>Steps frames of 1/30 s until `seconds` have passed.</summary>
		public static void Run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds * 30f - 1e-3);
			for (int i = 0; i < n; i++) Step(1f / 30f);
		}

		/// <summary>Destroys every object (prefabs too), drops Invokes, and resets Time and the loaded level.</summary>
		public static void Reset()
		{
			foreach (GameObject g in all.ToArray()) if (g.transform.parent == null) g.DestroyNow();
			all.Clear(); behaviours.Clear(); colliders.Clear(); bodies.Clear(); toDestroy.Clear(); invokes.Clear(); Exceptions.Clear();
			Physics.contacts.Clear();
			now = fixedNow = 0;
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Application.pendingLevel = -1;
			Application.loadedLevel = 0;
			Application.isQuit = false;
		}

		/// <summary>Makes go (a root) a prefab: outside the scene, never active, not found, not updated, kept by LoadLevel; Instantiate copies it into the scene.
		/// Mark it before adding scripts so that no Awake runs on the prefab itself.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.transform.root.go.asset = true;
			Reconcile(go.transform.root.go);
			return go;
		}

		/// <summary>Calls the message `method` (any visibility, one optional argument) on every script of g, like Unity's SendMessage.</summary>
		public static void Send(GameObject g, string method, object arg = null)
		{
			foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Call((MonoBehaviour)c, method, arg);
		}

		static void Pass(string message)
		{
			foreach (MonoBehaviour m in behaviours.ToArray())
			{
				if (!m.live) continue;
				if (!m.started)
				{
					m.started = true;
					Call(m, "Start", null);
					if (!m.live) continue;
				}
				if (message != null) Call(m, message, null);
			}
		}

		internal static void Reconcile(GameObject g)
		{
			foreach (Component c in g.comps.ToArray())
				if (c is MonoBehaviour) ReconcileOne((MonoBehaviour)c);
			foreach (Transform t in g.transform.children.ToArray()) Reconcile(t.go);
		}

		internal static void ReconcileOne(MonoBehaviour m)
		{
			if (m.destroyed) return;
			bool act = m.go.activeInHierarchy;
			if (act && !m.awoken)
			{
				m.awoken = true;
				Call(m, "Awake", null);
				act = m.go.activeInHierarchy;
			}
			bool want = act && m.enabled && !m.destroyed;
			if (want && !m.live)
			{
				m.live = true;
				Call(m, "OnEnable", null);
			}
			else if (!want && m.live)
			{
				m.live = false;
				Call(m, "OnDisable", null);
			}
		}

		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo found;
			if (methods.TryGetValue((type, name), out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1) { found = mi; break; }
			methods[(type, name)] = found;
			return found;
		}

		internal static void Call(MonoBehaviour m, string name, object arg)
		{
			MethodInfo mi = Method(m.GetType(), name);
			if (mi == null) return;
			ParameterInfo[] ps = mi.GetParameters();
			try
			{
				mi.Invoke(m, ps.Length == 0 ? null : new object[] { arg });
			}
			catch (Exception e)
			{
				Exception x = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Exceptions.Add(x);
				Console.Error.WriteLine(m.GetType().Name + "." + name + ": " + x);
			}
		}

		internal static void AddInvoke(MonoBehaviour m, string method, float delay)
		{
			invokes.Add(new Inv { target = m, method = method, time = Time.time + (double)delay, seq = seq++ });
		}

		internal static void CancelInvoke(MonoBehaviour m, string method)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.target, m) && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour m, string method)
		{
			return invokes.Any(i => ReferenceEquals(i.target, m) && i.method == method);
		}


		static void RunInvokes()
		{
			long limit = seq;
			foreach (Inv i in invokes.Where(i => i.time <= Time.time + 1e-6 && i.seq < limit).OrderBy(i => i.time).ThenBy(i => i.seq).ToList())
				if (invokes.Remove(i) && !i.target.destroyed) Call(i.target, i.method, null);
		}
	}
}
