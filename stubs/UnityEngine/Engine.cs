// The headless player loop standing in for Unity's: lifecycle, frames, coroutines, Invoke timers, destroys.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FixedStep = 0.05f;
		public static bool QuitRequested;
		/// Component types that live only in the scene: prefab placeholders leave such fields null (a prefab can't point into the scene).
		public static readonly HashSet<Type> SceneOnly = new HashSet<Type>();
		internal static int frameCount;
		static List<GameObject> objects = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Inv> invokes = new List<Inv>();
		static List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
		static Dictionary<string, Type> types = new Dictionary<string, Type>();

		class Inv { public MonoBehaviour mb; public string name; public float at, rate; }

		/// Queues work (from any thread) to run at the start of the next frame.
		public static void Post(Action a)
		{
			posted.Enqueue(a);
			lock (gate) Monitor.PulseAll(gate);
		}

		// Work on other threads that will Post its result (a WWW download, an awaited socket reply):
		// a frame starting while some is pending waits in real time (up to WaitTimeout) for a Post,
		// so a reply is handled on the frame after it is awaited, whatever the network's speed.
		public const int WaitTimeout = 10000;
		static readonly object gate = new object();
		static int pending, generation;
		/// Returns a token for EndWait; tokens from before a Reset are ignored.
		public static int BeginWait() { lock (gate) { pending++; return generation; } }
		public static void EndWait(int token)
		{
			lock (gate)
			{
				if (token == generation && pending > 0) pending--;
				Monitor.PulseAll(gate);
			}
		}
		static void AwaitPosts()
		{
			var deadline = DateTime.UtcNow.AddMilliseconds(WaitTimeout);
			lock (gate)
				while (pending > 0 && posted.IsEmpty && DateTime.UtcNow < deadline)
					Monitor.Wait(gate, 50);
		}

		public static void Run(float seconds)
		{
			int n = Math.Max(1, (int)Math.Ceiling(seconds / FixedStep - 1e-4));
			for (int i = 0; i < n; i++) Step();
		}

		public static void Step()
		{
			AwaitPosts();
			Action a;
			while (posted.TryDequeue(out a)) Safe(a);
			frameCount++;
			// Time moves by the fixed FixedStep every frame, however long the frame really took.
			// Unity instead advances by each frame's measured duration. Run(1f) is therefore
			// exactly 20 frames of 0.05 s.
			Time.Advance(FixedStep);
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.started && mb.awoken && mb.isActiveAndEnabled)
				{
					mb.started = true;
					var r = Call(mb, "Start") as IEnumerator;
					if (r != null) StartCoroutine(mb, r);
				}
			// Only Start and Update are called per frame here. Unity also calls FixedUpdate and
			// LateUpdate, which this loop never calls.
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.isActiveAndEnabled) Call(mb, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.Ready()) Advance(c);
			foreach (Inv i in invokes.ToList())
			{
				if (i.mb.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.at - 1e-5f) continue;
				// A rate of zero or less turns InvokeRepeating into a single call here, whereas
				// Unity rejects such a rate with an exception.
				if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
				Call(i.mb, i.name);
			}
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.wait is WaitForEndOfFrame) Advance(c);
			DestroyDue();
			coroutines.RemoveAll(c => c.done);
			objects.RemoveAll(g => g.destroyed);
		}

		/// Carries out the destroys that are due, as at the end of a frame (the Player's input, like NGUI's camera, is handled within a frame).
		public static void DestroyDue()
		{
			foreach (var d in toDestroy.ToList())
				if (d.Value <= Time.time + 1e-5f) { toDestroy.Remove(d); DestroyNow(d.Key); }
		}

		/// Destroys every object and clears timers, coroutines and time.
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) if (g.transform.parent == null) DestroyNow(g);
			objects.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
			Action a;
			while (posted.TryDequeue(out a)) { }
			Placeholders.Clear();
			frameCount = 0; QuitRequested = false;
			lock (gate) { pending = 0; generation++; }
			Time.ResetClock();
		}

		internal static void Register(GameObject g) { objects.Add(g); }
		internal static List<GameObject> Scene() { return objects.Where(g => !g.destroyed).ToList(); }
		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				if (!g.destroyed && g.activeSelfFlag)
					foreach (Component c in g.components) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static Type FindType(string name)
		{
			Type t;
			if (types.TryGetValue(name, out t)) return t;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] all;
				try { all = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(x => x != null).ToArray(); }
				t = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if (t != null) break;
			}
			return types[name] = t;
		}

		internal static object Call(MonoBehaviour mb, string method)
		{
			MethodInfo m = Messages.FindMethod(mb.GetType(), method, 0);
			if (m == null || mb.destroyed || m.GetParameters().Length != 0) return null;
			try { return m.Invoke(mb, null); }
			catch (Exception e) { Debug.LogException(e); return null; }
		}
		static void Safe(Action a) { try { a(); } catch (Exception e) { Debug.LogException(e); } }

		internal static void Activate(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb == null || mb.destroyed) return;
			Wake(mb);
			if (mb.enabled && !mb.enabledCalled && mb.gameObject.activeInHierarchy) { mb.enabledCalled = true; Call(mb, "OnEnable"); }
		}
		internal static void Wake(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null && !mb.destroyed && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
		}
		internal static void SetEnabledState(MonoBehaviour mb, bool on)
		{
			if (on) Activate(mb);
			else if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable"); }
		}
		// Runs Awake/OnEnable/OnDisable for objects under g whose activeInHierarchy changed.
		internal static void RefreshActivation(GameObject g)
		{
			if (g == null || g.destroyed) return;
			bool now = g.activeInHierarchy;
			if (now != g.wasActive)
			{
				g.wasActive = now;
				if (now) g.everActive = true;
				foreach (Component c in g.components.ToList())
				{
					if (now) Activate(c);
					else if (c is MonoBehaviour)
					{
						var mb = (MonoBehaviour)c;
						StopCoroutines(mb, x => true);
						SetEnabledState(mb, false);
					}
				}
			}
			foreach (Transform t in g.transform.children.ToList()) RefreshActivation(t.gameObject);
		}

		internal static void ScheduleDestroy(Object o, float delay) { toDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + delay)); }
		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			var g = o as GameObject;
			if (g != null)
			{
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				DestroyTree(g);
				return;
			}
			var c = o as Component;
			if (c is Transform) { DestroyNow(c.gameObject); return; }
			if (c != null) { Kill(c); if (c.gameObject != null) c.gameObject.components.Remove(c); return; }
			o.destroyed = true;
		}
		static void DestroyTree(GameObject g)
		{
			foreach (Component c in g.components.ToList()) Kill(c);
			g.destroyed = true;
			foreach (Transform t in g.transform.children.ToList()) DestroyTree(t.gameObject);
		}
		static void Kill(Component c)
		{
			var mb = c as MonoBehaviour;
			if (mb != null)
			{
				StopCoroutines(mb, x => true);
				invokes.RemoveAll(i => i.mb == mb);
				SetEnabledState(mb, false);
				if (mb.awoken) Call(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (mb.gameObject == null || !mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = mb, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}
		static void Advance(Coroutine c)
		{
			if (c.owner.destroyed) { c.done = true; return; }
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more)
			{
				c.done = true;
				foreach (Coroutine p in coroutines.ToList()) if (p.wait == c && !p.done) Advance(p);
				return;
			}
			object w = c.routine.Current;
			if (w is IEnumerator) w = StartCoroutine(c.owner, (IEnumerator)w) ?? (object)null;
			c.wait = w;
			c.readyFrame = frameCount + 1;
			if (w is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)w).seconds;
		}
		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines) if (c.owner == mb && which(c)) c.done = true;
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
		{
			invokes.Add(new Inv { mb = mb, name = name, at = Time.time + Math.Max(0f, time), rate = rate });
		}
		internal static void CancelInvokes(MonoBehaviour mb, string name) { invokes.RemoveAll(i => i.mb == mb && (name == null || i.name == name)); }
		internal static bool IsInvoking(MonoBehaviour mb, string name) { return invokes.Any(i => i.mb == mb && (name == null || i.name == name)); }
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object wait;
		internal int readyFrame;
		internal float resumeAt;
		internal bool Ready()
		{
			if (wait is WaitForEndOfFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= resumeAt - 1e-5f;
			if (wait is WWW) return ((WWW)wait).isDone;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			return Engine.frameCount >= readyFrame;
		}
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	static class Messages
	{
		static Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// Finds method `name` with `args` (0 or 1) parameters, falling back to the other count.
		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			string key = type.FullName + ":" + name + ":" + args;
			MethodInfo m;
			if (cache.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				var ms = t.GetMethods(Flags | BindingFlags.DeclaredOnly).Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition).ToList();
				m = ms.FirstOrDefault(x => x.GetParameters().Length == args) ?? ms.FirstOrDefault();
			}
			cache[key] = m;
			return m;
		}
		internal static void Send(GameObject g, string name, object value, bool hasValue)
		{
			if (g != null && g.activeInHierarchy) // Unity sends no messages to inactive objects
				foreach (Component c in g.components.ToList())
				{
					if (!(c is MonoBehaviour) || c.destroyed) continue;
					MethodInfo m = FindMethod(c.GetType(), name, hasValue ? 1 : 0);
					if (m == null) continue;
					var ps = m.GetParameters();
					if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value)) continue;
					object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
					try { m.Invoke(c, args); }
					catch (Exception e) { Debug.LogException(e); }
				}
		}
	}
}
