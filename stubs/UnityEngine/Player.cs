// Stand-in for the Unity player's frame loop: the live objects, Awake/OnEnable/Start/Update/
// LateUpdate/OnDisable/OnDestroy, coroutines, Invoke, SendMessage, Destroy, Instantiate and
// simulated time. Tests step it; the host runs it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs a simulated Unity frame loop over the registered objects. Step advances time and then
	/// calls Start, Update, ready coroutines, due invokes, frame-driven components, LateUpdate,
	/// end-of-frame coroutines and due destroys, in that order, and last the EndOfFrame actions.
	/// Awake and OnEnable run as components are added or activated, and are held back between
	/// BeginDefer and EndDefer; Clone copies a hierarchy under such a hold. All state is static,
	/// and Reset clears it for a new player.
	/// </summary>
	public static class Player
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static readonly List<Component> deferred = new List<Component>();
		static int deferDepth;
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Actions run at the end of each frame, after the destroyed objects go (scene loads).</summary>
		public static event Action EndOfFrame;

		class InvokeEntry { public MonoBehaviour target; public string method; public float at; public float repeat; }

		/// <summary>Forgets every object, coroutine and invoke, and resets time: a new player.</summary>
		public static void Reset()
		{
			// the old player's objects and their components compare == null from now on (singletons' statics let go)
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); deferred.Clear();
			deferDepth = 0;
			Time.Reset();
			EndOfFrame = null;
		}

		internal static void Register(GameObject go) => objects.Add(go);
		internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => !g.destroyed && !g.transform.root.gameObject.isAsset).ToList();
		internal static IEnumerable<GameObject> AllObjects() => objects;

		// ---- lifecycle -------------------------------------------------------------------

		/// <summary>Holds Awake and OnEnable of what is added until the matching EndDefer, as a scene load does.</summary>
		public static void BeginDefer() => deferDepth++;
		public static void EndDefer()
		{
			if (--deferDepth > 0) return;
			List<Component> list = deferred.ToList();
			deferred.Clear();
			foreach (Component c in list) Activate(c);
		}

		internal static void Added(Component c)
		{
			if (deferDepth > 0) deferred.Add(c);
			else Activate(c);
		}

		static void Activate(Component c)
		{
			if (c.destroyed || !c.gameObject.activeInHierarchy) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
				if (c.destroyed || !c.gameObject.activeInHierarchy) return;
			}
			if (!c.onEnabled && (!(c is Behaviour b) || b.enabled))
			{
				c.onEnabled = true;
				Call(c, "OnEnable");
			}
		}

		static void Deactivate(Component c)
		{
			if (c.onEnabled)
			{
				c.onEnabled = false;
				Call(c, "OnDisable");
			}
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			var list = go.GetComponentsInChildren<Component>(true).Where(c => c.gameObject.ActiveChain() == now).ToList();
			foreach (Component c in list)
			{
				if (now) { if (deferDepth > 0) { if (!deferred.Contains(c)) deferred.Add(c); } else Activate(c); }
				else
				{
					Deactivate(c);
					if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.awoken || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Activate(b); else Deactivate(b);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
				if (found != null) break;
			}
			methodCache[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a message method (Awake, Update, ...) if the component has one; an exception is logged and the loop goes on.</summary>
		internal static void Call(Component c, string name)
		{
			if (!(c is MonoBehaviour) && !(c is Animation)) return;
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null || m.GetParameters().Length != 0) return;
			object r = Invoke(m, c, null);
			if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, name);
		}

		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
			catch (ArgumentException ex) { Debug.LogException(ex); }
			return null;
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			{
				MethodInfo m = FindMethod(mb.GetType(), name);
				if (m == null) continue;
				received = true;
				int n = m.GetParameters().Length;
				// as in Unity, a message to a coroutine starts it
				if (Invoke(m, mb, n == 0 ? null : new[] { hasValue ? value : null }) is IEnumerator routine) mb.StartCoroutine(routine);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		// ---- destroy and clone -----------------------------------------------------------

		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			destroyQueue.Add((obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				foreach (Transform c in go.transform.children.ToArray()) DestroyNow(c.gameObject);
				foreach (Component c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
				go.transform.Unlink();
				go.transform.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Transform tr) DestroyNow(tr.gameObject);
			else if (obj is Component c)
			{
				Deactivate(c);
				if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelInvoke(mb, null); }
				if (c.awoken) Call(c, "OnDestroy");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		internal static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? at)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			// An Object that is neither a GameObject nor a Component comes back as the same
			// instance, uncopied; Unity's Instantiate makes a new copy of such an object, as it
			// does of a ScriptableObject.
			if (src == null) return original;
			var map = new Dictionary<Object, Object>();
			BeginDefer();
			try
			{
				GameObject copy = CloneTree(src, map);
				copy.name = src.name + "(Clone)";
				copy.selfActive = src.selfActive;
				if (parent != null) copy.transform.SetParent(parent, worldStays);
				if (at.HasValue) { copy.transform.position = at.Value.pos; copy.transform.rotation = at.Value.rot; }
				foreach (var pair in map.ToList())
					if (pair.Key is Component c && !(c is Transform)) CopySerialized(c, (Component)pair.Value, map);
				foreach (Component c in map.Values.OfType<Component>()) if (!(c is Transform)) deferred.Add(c);
				return map[original];
			}
			finally { EndDefer(); }
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			go.selfActive = src.selfActive;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.SetParent(go.transform, false);
			}
			return go;
		}

		/// <summary>Copies what Unity serializes (public and [SerializeField] fields), pointing references to
		/// objects inside the cloned hierarchy at their clones; arrays and lists are copied.</summary>
		static void CopySerialized(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour sb) ((Behaviour)dst).SetEnabledSilently(sb.enabled);
			CopyFields(src, dst, typeof(Component), map);
		}

		static void CopyFields(object src, object dst, Type stop, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != null && t != stop; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || !Serializable(f.FieldType)) continue;
					f.SetValue(dst, MapValue(f.GetValue(src), map));
				}
		}

		/// <summary>What Unity's serializer keeps: plain values, engine objects and structs, [Serializable] types, and arrays or lists of them.</summary>
		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| (t.IsValueType && t.Namespace == "UnityEngine") || (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(object));
		}

		static object MapValue(object v, Dictionary<Object, Object> map)
		{
			if (v is Object u) return map.TryGetValue(u, out Object m) ? m : u;
			if (v is Array a)
			{
				var na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(MapValue(na.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) nl.Add(MapValue(e, map));
				return nl;
			}
			if (v != null && !v.GetType().IsValueType && v.GetType() != typeof(string) && Serializable(v.GetType())
				&& v.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				// a [Serializable] class is copied field by field, as Unity's serializer does
				object copy = Activator.CreateInstance(v.GetType(), true);
				CopyFields(v, copy, typeof(object), map);
				return copy;
			}
			return v;
		}

		// ---- coroutines and invokes ------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(owner, routine, name);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList())
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c.done) return false;
			if (c.endOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			switch (c.wait)
			{
				case null: return Time.frameCount >= c.resumeFrame;
				case WaitForSeconds w: return Time.time >= c.resumeTime;
				case Coroutine other: return other.done;
				case CustomYieldInstruction y: return !y.keepWaiting;
				case AsyncOperation op: return op.isDone;
				// There is no fixed step here, so a WaitForFixedUpdate falls to this case and
				// resumes on the next frame; Unity resumes it after the next FixedUpdate.
				default: return Time.frameCount >= c.resumeFrame;
			}
		}

		static void Advance(Coroutine co)
		{
			co.endOfFrame = false;
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); Finish(co); return; }
				if (co.done) return;
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object y = top.Current;
				co.wait = y;
				co.resumeFrame = Time.frameCount + 1;
				switch (y)
				{
					case IEnumerator nested: co.stack.Push(nested); continue;
					case WaitForSeconds w: co.resumeTime = Time.time + w.seconds; break;
					case WaitForEndOfFrame _: co.endOfFrame = true; break;
				}
				return;
			}
		}

		static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat) =>
			invokes.Add(new InvokeEntry { target = target, method = method, at = Time.time + time, repeat = repeat });
		internal static void CancelInvoke(MonoBehaviour target, string method) =>
			invokes.RemoveAll(i => i.target == (object)target && (method == null || i.method == method));
		internal static bool IsInvoking(MonoBehaviour target, string method) =>
			invokes.Any(i => i.target == (object)target && (method == null || i.method == method));

		// ---- the frame -------------------------------------------------------------------

		/// <summary>Runs one frame of dt simulated seconds.</summary>
		public static void Step(float dt = 1f / 30f)
		{
			Time.Advance(dt);
			List<MonoBehaviour> live = objects.Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour mb in live)
				if (Runs(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in live)
				if (Runs(mb) && mb.started) Call(mb, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (Ready(c, false) && c.owner.gameObject.activeInHierarchy) Advance(c);
			foreach (InvokeEntry i in invokes.Where(i => Time.time >= i.at).ToList())
			{
				if (i.target.destroyed) { invokes.Remove(i); continue; }
				if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
				MethodInfo m = FindMethod(i.target.GetType(), i.method);
				if (m != null) Invoke(m, i.target, null);
				else Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
			}
			foreach (IFrameDriven f in objects.Where(g => !g.destroyed && g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<IFrameDriven>()).ToList())
				if (!((Component)f).destroyed) f.FrameUpdate();
			foreach (MonoBehaviour mb in live)
				if (Runs(mb) && mb.started) Call(mb, "LateUpdate");
			foreach (Coroutine c in coroutines.ToList())
				if (Ready(c, true) && c.owner.gameObject.activeInHierarchy) Advance(c);
			foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList())
			{
				destroyQueue.Remove(d);
				DestroyNow(d.obj);
			}
			EndOfFrame?.Invoke();
			PlayerPrefs.Flush();
		}

		static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy;

		/// <summary>Runs frames for the given simulated seconds.</summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			float end = Time.time + seconds - dt / 2;
			while (Time.time < end) Step(dt);
		}

		/// <summary>Runs frames until the condition holds or the seconds run out; returns the condition.</summary>
		public static bool RunUntil(Func<bool> condition, float seconds = 30f, float dt = 1f / 30f)
		{
			float end = Time.time + seconds;
			while (!condition())
			{
				if (Time.time >= end) return false;
				Step(dt);
			}
			return true;
		}
	}

	/// <summary>An engine component that moves by itself each frame, after Update and before LateUpdate (Animation, ParticleSystem).</summary>
	internal interface IFrameDriven { void FrameUpdate(); }

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly string methodName;
		internal IEnumerator Root;
		internal object wait;
		internal int resumeFrame;
		internal float resumeTime;
		internal bool endOfFrame, done;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			this.owner = owner;
			Root = routine;
			methodName = name;
			stack.Push(routine);
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float seconds;
		float until = -1f;
		public WaitForSecondsRealtime(float time) { seconds = time; }
		public override bool keepWaiting
		{
			get
			{
				if (until < 0f) until = Time.realtimeSinceStartup + seconds;
				return Time.realtimeSinceStartup < until;
			}
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => !predicate();
	}

	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}

	public class AsyncOperation : YieldInstruction
	{
		public virtual bool isDone { get; internal set; } = true;
		/// <summary>
		/// Progress is only 0 or 1 here; Unity reports values in between while an operation runs.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
		public bool allowSceneActivation { get; set; } = true;
	}
}
