// Stand-in for the Unity engine (3.x-era API): game objects (components, active flag, tags, messages, lookups).
// `active` is the object's own flag, as in this engine version: its scripts run while it is set, whatever its parents' (IsLive).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal int serial;		// creation order
		internal bool prefab;		// a prefab asset (Engine.Prefab): never live, copied by Instantiate
		internal bool act = true;
		readonly Transform tr;
		string tagName = "Untagged";

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			this.components.Add(tr);
			Engine.Register(this);
			if (components != null) foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return tagName; } set { tagName = value ?? "Untagged"; } }

		// the object's own flag: a child keeps its own under an inactive parent (SetActiveRecursively sets them all)
		public bool active
		{
			get { return act; }
			set { if (act == value) return; act = value; Engine.Refresh(this, false); }
		}
		public void SetActiveRecursively(bool state)
		{
			SetFlag(tr, state);
			Engine.Refresh(this, true);
		}
		static void SetFlag(Transform t, bool state)
		{
			t.go.act = state;
			foreach (Transform k in t.kids) SetFlag(k, state);
		}

		// not destroyed, active, and not part of a prefab asset
		internal static bool IsLive(GameObject go)
		{
			return !ReferenceEquals(go, null) && !go.destroyed && go.act && !go.tr.root.go.prefab;
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
				throw new ArgumentException("AddComponent: " + componentType + " is not a component type");
			if (componentType == typeof(Transform)) return tr;
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			Engine.Refresh(this, false);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		// by the type's name (or full name)
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
			return null;
		}
		public Component[] GetComponents(Type type)
		{
			List<Component> l = new List<Component>();
			foreach (Component c in components) if (type.IsInstanceOfType(c)) l.Add(c);
			return l.ToArray();
		}
		// those of this object and its children (depth first) that are active
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> l = new List<T>();
			Collect(tr, l);
			return l.ToArray();
		}
		static void Collect<T>(Transform t, List<T> l) where T : Component
		{
			if (t.go.act) foreach (Component c in t.go.components) if (c is T x) l.Add(x);
			foreach (Transform k in t.kids) Collect(k, l);
		}

		// calls the parameterless method of that name (public or not) on each component that has it
		public void SendMessage(string methodName) { SendMessage(methodName, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray()) {
				if (c.destroyed) continue;
				MethodInfo m = Engine.Lookup(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				Engine.Call(c, m, null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Engine.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// the first live object of that name ("a/b": the child b of a)
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject g in Engine.all.ToArray()) {
				if (!IsLive(g) || g.name != path[0]) continue;
				if (path.Length == 1) return g;
				Transform t = g.tr.Find(string.Join("/", path, 1, path.Length - 1));
				if (t != null && IsLive(t.go)) return t.go;
			}
			return null;
		}
		// the first live object with that tag, or null
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject g in Engine.all.ToArray()) if (IsLive(g) && g.tagName == tag) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject g in Engine.all.ToArray()) if (IsLive(g) && g.tagName == tag) l.Add(g);
			return l.ToArray();
		}

		// the shortcuts: the component of that type on this object, or null
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}
}
