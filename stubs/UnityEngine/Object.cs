// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with the lifecycle the frame loop (Player.cs) drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model: an Object compares equal to null once it is destroyed, and a
	/// GameObject keeps its components in a list and answers its find and message calls by walking
	/// the transform tree and the player's live objects. Destroy, Instantiate, activation,
	/// coroutine and invoke calls are handed to Player, which runs the lifecycle.
	/// </summary>
	public class Object
	{
		static int nextId = 1;
		readonly int id = nextId++;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get => objName; set => objName = value ?? ""; }
		public int GetInstanceID() => id;

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !IsNull(o);
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
		public override int GetHashCode() => id;
		public override string ToString() => name;

		public static void Destroy(Object obj) => Player.Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) => Player.Destroy(obj, t);
		public static void DestroyImmediate(Object obj) => Player.DestroyNow(obj);
		/// <summary>
		/// allowDestroyingAssets is ignored here and assets are destroyed like any object; Unity
		/// refuses to destroy an asset unless this argument is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Player.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Player.Clone(original, null, false, null);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Player.Clone(original, parent, false, null);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Player.Clone(original, parent, worldPositionStays, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Player.Clone(original, null, true, (position, rotation));
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Player.Clone(original, parent, true, (position, rotation));
		public static Object Instantiate(Object original) => Player.Clone(original, null, false, null);

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object =>
			Player.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		public static Object FindObjectOfType(Type type) =>
			Player.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool selfActive = true;
		/// <summary>A prefab asset: outside every scene, so nothing in it runs.</summary>
		internal bool isAsset;
		internal bool dontDestroy;
		internal int sceneHandle;
		public Transform transform { get; }
		/// <summary>
		/// This setter takes any string, and CompareTag and the tag finds below only compare
		/// strings; Unity throws when a tag is not defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Player.Register(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject => this;
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => !destroyed && !transform.root.gameObject.isAsset && ActiveChain();
		internal bool ActiveChain()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (!t.gameObject.selfActive) return false;
			return true;
		}
		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			bool was = activeInHierarchy;
			selfActive = value;
			Player.ActiveChanged(this, was);
		}
		public bool CompareTag(string t) => tag == t;
		public UnityEngine.SceneManagement.Scene scene => UnityEngine.SceneManagement.SceneManager.SceneOf(this);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Player.Added(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		public Component GetComponentInChildren(Type type) => (Component)Descend(false).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Descend(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
		/// <summary>
		/// This search also takes components on inactive objects; Unity's GetComponentInParent
		/// without includeInactive returns only components on active objects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}
		internal IEnumerable<GameObject> Descend(bool includeInactive)
		{
			return includeInactive || ActiveChain() ? Subtree(includeInactive) : Enumerable.Empty<GameObject>();
		}
		IEnumerable<GameObject> Subtree(bool includeInactive)
		{
			yield return this;
			foreach (Transform c in transform.children.ToArray())
				if (includeInactive || c.gameObject.selfActive)
					foreach (GameObject g in c.gameObject.Subtree(includeInactive)) yield return g;
		}

		public void SendMessage(string methodName) => Player.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => Player.Send(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => Player.Send(this, methodName, null, false, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Player.Send(this, methodName, value, true, options);
		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object value) => BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
		/// <summary>
		/// options is ignored and every object is sent DontRequireReceiver, so a broadcast that
		/// nothing receives logs nothing; in Unity, RequireReceiver, the default, logs an error in
		/// that case.
		/// </summary>
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (GameObject g in Descend(false).ToList()) Player.Send(g, methodName, value, value != null, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Finds an active object by name, or by a path of names from an object of the first name ("/a/b": from
		/// a root object only).</summary>
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains('/'))
			{
				string path = name.TrimStart('/');
				bool fromRoot = name.StartsWith("/");
				int slash = path.IndexOf('/');
				string rootName = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject r in Player.LiveObjects().Where(g => (!fromRoot || g.transform.parent == null) && g.name == rootName && g.activeInHierarchy))
				{
					if (slash < 0) return r;
					Transform t = r.transform.Find(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Player.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag) => Player.LiveObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Player.LiveObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get => owner; internal set => owner = value; }
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public string tag { get => owner.tag; set => owner.tag = value; }
		public bool CompareTag(string t) => owner.tag == t;
		public T GetComponent<T>() => owner.GetComponent<T>();
		public Component GetComponent(Type type) => owner.GetComponent(type);
		public Component GetComponent(string type) => owner.GetComponent(type);
		public T[] GetComponents<T>() => owner.GetComponents<T>();
		public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => owner.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
		public void SendMessage(string methodName) => owner.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => owner.SendMessage(methodName, value);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => owner.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName) => owner.BroadcastMessage(methodName);
		public void BroadcastMessage(string methodName, object value) => owner.BroadcastMessage(methodName, value);

		// Lifecycle state kept by the frame loop.
		internal bool awoken, onEnabled, started;
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		public bool enabled
		{
			get => enabledFlag;
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				Player.EnabledChanged(this);
			}
		}
		internal void SetEnabledSilently(bool value) => enabledFlag = value;
		public bool isActiveAndEnabled => enabledFlag && owner != null && owner.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Player.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return Player.StartCoroutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}
		public void StopCoroutine(Coroutine routine) => Player.StopCoroutines(this, c => c == routine);
		public void StopCoroutine(IEnumerator routine) => Player.StopCoroutines(this, c => c.Root == routine);
		public void StopCoroutine(string methodName) => Player.StopCoroutines(this, c => c.methodName == methodName);
		public void StopAllCoroutines() => Player.StopCoroutines(this, c => true);

		public void Invoke(string methodName, float time) => Player.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Player.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => Player.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => Player.CancelInvoke(this, methodName);
		public bool IsInvoking(string methodName) => Player.IsInvoking(this, methodName);
		public bool IsInvoking() => Player.IsInvoking(this, null);

		public static void print(object message) => Debug.Log(message);
	}
}
