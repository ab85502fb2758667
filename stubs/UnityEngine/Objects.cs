// Part of the stand-in for the Unity engine: Object, GameObject, Component, Behaviour, ScriptableObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0 }

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message) { }
	}

	/// <summary>Base of everything the engine owns. A destroyed object compares equal to null and is false as a bool.</summary>
	public class Object
	{
		static int nextId;
		internal static int NewId() { return ++nextId; }
		internal static int LastId { get { return nextId; } }

		internal int id = NewId();
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return o is null || o.destroyed; }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		internal Object CloneShallow() { return (Object)MemberwiseClone(); }

		// Destroy at frame end (or t scaled seconds later); children go with their GameObject.
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { EngineHost.QueueDestroy(obj, t); }

		/// <summary>Keeps the whole root hierarchy of target through scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.go;
			if (g is null) return;
			Transform r = g.tr;
			while (r.parentT is not null) r = r.parentT;
			r.go.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return EngineHost.Instantiate(original, false, default, default); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Instantiate(original, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		/// <summary>Components (or GameObjects) of type on active scene objects, in creation order.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			if (type == typeof(GameObject))
			{
				foreach (GameObject g in EngineHost.objects)
					if (!g.destroyed && g.activeInHierarchy) found.Add(g);
			}
			else
			{
				foreach (Component c in EngineHost.components)
					if (!c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy) found.Add(c);
			}
			return found.ToArray();
		}
		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	/// <summary>A scene object: name, tag, layer, active state, a Transform and components.</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform tr;
		internal bool activeSelfFlag = true;
		internal bool activeNotified;   // active state as last announced to the components
		internal bool isAsset;          // part of a prefab (EngineHost.Prefab): not in the scene
		internal bool keepOnLoad;       // DontDestroyOnLoad root
		string tagName = "Untagged";
		int layerIndex;

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			if (register) EngineHost.RegisterNew(this);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public string tag
		{
			get { return tagName; }
			set { if (value == null) throw new UnityException("Tag can not be null"); tagName = value; }
		}
		public bool CompareTag(string tag) { return tagName == tag; }
		public int layer
		{
			get { return layerIndex; }
			set { if (value < 0 || value > 31) throw new ArgumentException("A game object can only be in one layer. The layer needs to be in the range [0...31]"); layerIndex = value; }
		}
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy { get { return activeSelfFlag && (tr.parentT is null || tr.parentT.go.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			activeSelfFlag = value;
			EngineHost.RefreshActive(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject g, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !g.activeInHierarchy) return;
			foreach (Component c in g.components) if (c is T t) list.Add(t);
			foreach (Transform child in g.tr.children) Collect(child.go, includeInactive, list);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return EngineHost.AddComponent(this, componentType); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		/// <summary>Calls methodName (any visibility) on every MonoBehaviour of this object, if it is active.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (destroyed || !activeInHierarchy) return;
			bool received = Messages.SendToObject(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>An active scene object by name (or "a/b/c" path from a root).</summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
				foreach (GameObject g in EngineHost.objects)
				{
					if (g.destroyed || g.tr.parentT is not null || g.name != parts[0] || !g.activeInHierarchy) continue;
					if (parts.Length == 1) return g;
					Transform t = g.tr.Find(parts[1]);
					if (t is not null && t.go.activeInHierarchy) return t.go;
				}
				return null;
			}
			foreach (GameObject g in EngineHost.objects)
				if (!g.destroyed && g.name == name && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject g in EngineHost.objects)
				if (!g.destroyed && g.CompareTag(tag) && g.activeInHierarchy) return g;
			return null;
		}
	}

	/// <summary>Something attached to a GameObject.</summary>
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.tr; } }
		public override string name
		{
			get { return go is null ? base.name : go.name; }
			set { if (go is null) base.name = value; else go.name = value; }
		}
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		/// <summary>Engine components fix up their own state on a copy made by Instantiate.</summary>
		internal virtual void OnCloned() { }
	}

	/// <summary>A component that can be enabled and disabled.</summary>
	public class Behaviour : Component
	{
		bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set { enabledFlag = value; }
		}
		public bool isActiveAndEnabled { get { return enabledFlag && go is not null && !destroyed && go.activeInHierarchy; } }
	}

	/// <summary>A data asset; CreateInstance makes one (Awake and OnEnable are sent, as in Unity).</summary>
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Messages.Send(so, "Awake", null, false);
			return so;
		}
		/// <summary>Unity 5: marks the asset as changed (nothing to save here).</summary>
		public void SetDirty() { }
	}
}
