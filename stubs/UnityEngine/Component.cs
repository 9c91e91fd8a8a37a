// Stand-in for the Unity engine (3.x-era API): components, behaviours, scripts (MonoBehaviour) and coroutines.
//
// Notes for the other stand-in files:
// - Instantiate copies every component with MemberwiseClone, then remaps each instance field (of the component's
//   own classes, below Component/Behaviour/MonoBehaviour) whose value is an engine Object inside the copied
//   hierarchy to the copy's counterpart; arrays and List<T> are cloned (elements remapped). Everything else is
//   shared with the original (e.g. a Material, a Dictionary). After that, and before the copy's Awake, the engine
//   calls `protected internal override void OnCopied()` on every copied component: override it to give the copy
//   its own state (e.g. a renderer's own-material flag back to "not yet copied").
// - Lifecycle methods (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnPreCull, OnGUI, OnDisable,
//   OnDestroy, OnApplicationQuit) are found by name on any component class (parameterless, public or not), so
//   engine classes must not declare parameterless methods with those names unless they mean them.
using System;
using System.Collections;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, enabledCalled, started;	// Awake ran; OnEnable ran (not yet matched by OnDisable); Start ran

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go != null ? go.transform : null; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name
		{
			get { return go != null ? go.name : base.name; }
			set { if (go != null) go.name = value; else base.name = value; }
		}
		internal virtual bool EnabledSelf { get { return true; } }

		// called on each copied component after Instantiate remapped its fields, before the copy's Awake
		protected internal virtual void OnCopied() { }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }

		// the shortcuts: the component of that type on the same object, or null
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public class Behaviour : Component
	{
		bool on = true;
		// false -> true runs OnEnable, true -> false OnDisable (on a live object)
		public bool enabled
		{
			get { return on; }
			set { if (on == value) return; on = value; Engine.Refresh(go, false); }
		}
		internal override bool EnabledSelf { get { return on; } }
	}

	public class MonoBehaviour : Behaviour
	{
		// runs the routine to its first yield now; the engine resumes it after Update (see Engine.Frame)
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	// a running coroutine
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal int yieldFrame;	// frame of its last yield: it goes on in a later frame
		internal Coroutine() { }
	}
}
