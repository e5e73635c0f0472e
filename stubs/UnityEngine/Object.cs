// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour).
// Not Unity: a small working replacement so the game's scripts run under the console host (PlayerLoop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] internal bool pendingDestroy;
		string objName = "";

		public string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsNull(this)); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { PlayerLoop.Destroy(obj); }
		public static Object Instantiate(Object original) { return PlayerLoop.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return PlayerLoop.Instantiate(original, position, rotation);
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public T GetComponentInParent<T>() where T : class { return go.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		bool isOn = true;
		/// <summary>
		/// Unlike Unity, switching enabled here only stores the flag, so no OnEnable or OnDisable
		/// message is sent.
		/// </summary>
		public bool enabled { get { return isOn; } set { isOn = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		/// <summary>Runs the named method (private ones too) as a coroutine.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = PlayerLoop.Invoke(this, methodName) as IEnumerator;
			return routine == null ? null : StartCoroutine(routine);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.StartCoroutine(this, routine); }
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitFor;
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal Transform tr;
		[NonSerialized] internal bool isAsset;
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			PlayerLoop.Register(this);
		}

		public Transform transform { get { return tr; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (tr.parentTr == null || tr.parentTr.go.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			// Unity runs OnEnable on every activation and OnDisable on every deactivation. Here
			// deactivating sends nothing, and reactivating reaches only scripts not yet awoken,
			// whose Awake and OnEnable then run.
			if (value && activeInHierarchy) PlayerLoop.Activated(this);
		}

		internal void SetActiveQuiet(bool value) { active = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			PlayerLoop.Added(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T t) return t;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
		{
			List<T> list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}

		static void Collect<T>(GameObject g, List<T> list, bool includeInactive) where T : class
		{
			if (!includeInactive && !g.activeInHierarchy) return;
			list.AddRange(g.GetComponents<T>());
			foreach (Transform child in g.tr.children.ToArray()) Collect(child.go, list, includeInactive);
		}

		public T GetComponentInParent<T>() where T : class
		{
			for (Transform t = tr; t != null; t = t.parentTr)
			{
				T found = t.go.GetComponent<T>();
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>Calls the named method on every script of this object that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// By default, Unity's SendMessage logs an error when no script has the method. Here
			// such a call does nothing.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) PlayerLoop.Invoke(mb, methodName, value);
		}

		public static GameObject Find(string name)
		{
			// Unity's Find also accepts a path such as parent/child. This one matches the whole
			// name only.
			foreach (GameObject g in PlayerLoop.SceneObjects)
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject g in PlayerLoop.SceneObjects)
				if (g.tag == tag && g.activeInHierarchy) list.Add(g);
			return list.ToArray();
		}
	}
}
