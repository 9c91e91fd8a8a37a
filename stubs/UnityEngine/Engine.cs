// Stand-in for the Unity engine (3.x-era API): the player loop and the host surface (scenes, frames, reset).
//
// Conventions for the other stand-in files:
// - Engine.Reset() calls, by reflection, every static parameterless method named `ResetState` (public or not)
//   declared on a type of this assembly. Put the start state of your statics there.
// - GameObject.IsLive(go) (internal) tells whether an object's scripts run (its own active flag); Engine.Objects lists the scene's objects.
// - Engine.LogError(message) writes "[error] message" to stderr, as the engine's console does.
// - See Component.cs for Instantiate's copy hook (OnCopied).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Scene { internal string name; internal Action build; }
		class Pending { internal Object obj; internal double due; }

		static readonly List<Scene> scenes = new List<Scene>();
		internal static readonly List<GameObject> all = new List<GameObject>();	// creation order, not yet destroyed
		static readonly List<Pending> pending = new List<Pending>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static int nextSerial, defer;	// defer > 0: Awake/OnEnable wait (scene build, copying)
		static double fixedTime;		// game time not yet covered by physics steps

		// set when Application.Quit was not cancelled
		public static bool HasQuit;

		// ---- host surface ----

		// registers a scene; the build order is the order of the calls (index 0, 1, ...)
		public static void AddScene(string name, Action build) { scenes.Add(new Scene { name = name, build = build }); }

		// at once: drops every object, makes that scene current and builds it; Awake, then OnEnable of the new
		// objects run after build() returns (so the host can set field values first); Start before the first Update
		public static void Load(int index)
		{
			if (index < 0 || index >= scenes.Count) throw new ArgumentOutOfRangeException(nameof(index), "no scene " + index);
			DropAll();
			Application.SetLoaded(index, scenes[index].name);
			defer++;
			try { if (scenes[index].build != null) scenes[index].build(); }
			catch (Exception e) { LogException("Engine.Load(" + scenes[index].name + ")", e); }
			finally { defer--; }
			Activate(new List<GameObject>(all));
		}

		// one frame of 0.02 s
		public static void Frame()
		{
			// 1. time
			Time.NextFrame();
			float frameDelta = Time.deltaTime;
			// 2. input and GUI
			Input.BeginFrame();
			GUI.BeginFrame();
			// 3. Start
			StartPending();
			// 4. physics, in steps of fixedDeltaTime of game time
			fixedTime += frameDelta;
			float step = Time.fixedDeltaTime;
			while (step > 0f && fixedTime >= step - 1e-6) {
				fixedTime -= step;
				Time.SetDelta(step);
				Phase("FixedUpdate", null);
				Physics.Step(step);
			}
			Time.SetDelta(frameDelta);
			StartPending();		// objects made during FixedUpdate start before their first Update
			// 5. Update, coroutines, LateUpdate
			Phase("Update", null);
			RunCoroutines();
			Phase("LateUpdate", null);
			// 6. cameras
			Phase("OnPreCull", HasEnabledCamera);
			// 7. GUI
			Phase("OnGUI", null);
			// 8. end of frame
			DestroyDue();
			Input.EndFrame();
			GUI.EndFrame();
			if (Application.pendingLevel >= 0) {
				int l = Application.pendingLevel;
				Application.pendingLevel = -1;
				Load(l);
			}
		}

		// frames until that much real (unscaled) time has passed: max(1, round(seconds / 0.02)); stops once HasQuit
		public static void Run(float seconds)
		{
			int n = Math.Max(1, (int)Math.Round(seconds / Time.FrameSeconds, MidpointRounding.AwayFromZero));
			for (int i = 0; i < n && !HasQuit; i++) Frame();
		}

		// the scene's objects (not destroyed, not prefab assets), in creation order, active or not
		public static IEnumerable<GameObject> Objects
		{
			get {
				List<GameObject> l = new List<GameObject>();
				foreach (GameObject g in all) if (!g.destroyed && !InPrefab(g)) l.Add(g);
				return l;
			}
		}

		// makes the object (with its children) a prefab asset: never live, not found, not listed; Instantiate
		// copies it into the scene as an active object. Mark it before adding scripts, or inside the scene's build.
		public static GameObject Prefab(GameObject go)
		{
			go.prefab = true;
			Refresh(go, true);
			return go;
		}

		// back to the start: objects and scenes dropped, time 0, and every ResetState() of this assembly called
		public static void Reset()
		{
			DropAll();
			scenes.Clear();
			HasQuit = false;
			fixedTime = 0.0;
			defer = 0;
			nextSerial = 0;
			foreach (Type t in typeof(Engine).Assembly.GetTypes()) {
				if (t.ContainsGenericParameters) continue;
				MethodInfo m = t.GetMethod("ResetState", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m == null) continue;
				try { m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null); }
				catch (Exception e) { LogException(t.Name + ".ResetState", e); }
			}
		}

		// ---- scenes ----

		internal static int SceneCount { get { return scenes.Count; } }
		internal static int SceneIndex(string name)
		{
			for (int i = 0; i < scenes.Count; i++) if (scenes[i].name == name) return i;
			return -1;
		}

		static void DropAll()
		{
			foreach (GameObject g in all) {
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			all.Clear();
			pending.Clear();
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		internal static void Register(GameObject go)
		{
			go.serial = nextSerial++;
			all.Add(go);
		}

		static bool InPrefab(GameObject g) { return g.transform.root.go.prefab; }

		// ---- lifecycle ----

		// after a change of active flags, parents or enabled: Awake and OnEnable/OnDisable where the state changed
		internal static void Refresh(GameObject go, bool withChildren)
		{
			if (defer > 0 || ReferenceEquals(go, null) || go.destroyed) return;
			List<GameObject> l = new List<GameObject>();
			if (withChildren) Subtree(go.transform, l); else l.Add(go);
			l.Sort((a, b) => a.serial.CompareTo(b.serial));
			Activate(l);
		}
		static void Subtree(Transform t, List<GameObject> l)
		{
			l.Add(t.go);
			foreach (Transform k in t.kids) Subtree(k, l);
		}

		// Awake for every component of a live object that has not had it (objects in the given order, components
		// in order), then OnEnable / OnDisable wherever "enabled on a live object" changed
		static void Activate(List<GameObject> objs)
		{
			if (defer > 0) return;
			foreach (GameObject g in objs) {
				if (!GameObject.IsLive(g)) continue;
				foreach (Component c in g.components.ToArray()) {
					if (c.destroyed || c.awoken || !GameObject.IsLive(g)) continue;
					c.awoken = true;
					CallByName(c, "Awake");
				}
			}
			foreach (GameObject g in objs) {
				if (g.destroyed) continue;
				foreach (Component c in g.components.ToArray()) {
					if (c.destroyed) continue;
					bool want = c.awoken && c.EnabledSelf && GameObject.IsLive(g);
					if (want == c.enabledCalled) continue;
					c.enabledCalled = want;
					CallByName(c, want ? "OnEnable" : "OnDisable");
				}
				if (!GameObject.IsLive(g)) StopCoroutines(g);
			}
		}

		// Start of every enabled behaviour on a live object that has not started (again for those made meanwhile)
		static void StartPending()
		{
			for (int round = 0; round < 100; round++) {
				bool any = false;
				foreach (GameObject g in all.ToArray()) {
					if (!GameObject.IsLive(g)) continue;
					foreach (Component c in g.components.ToArray()) {
						if (c.started || !c.awoken || c.destroyed || !(c is Behaviour b) || !b.enabled || !GameObject.IsLive(g)) continue;
						c.started = true;
						any = true;
						CallByName(c, "Start");
					}
				}
				if (!any) return;
			}
		}

		// the method on every started, enabled behaviour of a live object (objects in creation order)
		static void Phase(string method, Func<GameObject, bool> which)
		{
			foreach (GameObject g in all.ToArray()) {
				if (!GameObject.IsLive(g) || (which != null && !which(g))) continue;
				foreach (Component c in g.components.ToArray()) {
					if (!c.started || c.destroyed || !(c is Behaviour b) || !b.enabled || !GameObject.IsLive(g)) continue;
					MethodInfo m = Lookup(c.GetType(), method);
					if (m != null) Call(c, m, null);
				}
			}
		}

		static bool HasEnabledCamera(GameObject g)
		{
			foreach (Component c in g.components) {
				if (c.destroyed || !(c is Behaviour b) || !b.enabled) continue;
				for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == "Camera") return true;
			}
			return false;
		}

		// OnApplicationQuit and the like: every component of every scene object
		internal static void SendToAll(string method)
		{
			foreach (GameObject g in all.ToArray()) {
				if (g.destroyed || InPrefab(g)) continue;
				foreach (Component c in g.components.ToArray()) if (!c.destroyed) CallByName(c, method);
			}
		}

		// ---- calls ----

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		// the parameterless instance method of that name, public or not, on the class or a base class
		internal static MethodInfo Lookup(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType) {
				m = t.GetMethod(name, Members, null, Type.EmptyTypes, null);
				if (m != null) break;
			}
			methods[(type, name)] = m;
			return m;
		}

		static void CallByName(Component c, string method)
		{
			MethodInfo m = Lookup(c.GetType(), method);
			if (m != null) Call(c, m, null);
		}

		// a script call: an exception is written to stderr and the frame goes on
		internal static void Call(Component c, MethodInfo m, object[] args)
		{
			try { m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { LogException(c.GetType().Name + "." + m.Name, e); }
		}

		internal static void LogError(string message) { Console.Error.WriteLine("[error] " + message); }
		internal static void LogException(string where, Exception e)
		{
			Console.Error.WriteLine("[error] " + where + ": " + e.GetType().Name + ": " + e.Message);
			string st = e.StackTrace;
			if (!string.IsNullOrEmpty(st)) Console.Error.WriteLine("  " + st.Split('\n')[0].Trim());
		}

		// ---- destruction ----

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj == null) return;	// null or already gone
			pending.Add(new Pending { obj = obj, due = t > 0f ? Time.now + t : double.NegativeInfinity });
		}

		// the end-of-frame destruction of everything due (and of what OnDestroy destroys meanwhile)
		static void DestroyDue()
		{
			for (int i = 0; i < pending.Count;) {
				Pending p = pending[i];
				if (p.due <= Time.now + 1e-5) { pending.RemoveAt(i); DestroyNow(p.obj); }
				else i++;
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null) {
				List<GameObject> l = new List<GameObject>();
				Subtree(go.transform, l);
				foreach (GameObject g in l)
					foreach (Component c in g.components.ToArray())
						if (c.enabledCalled && !c.destroyed) { c.enabledCalled = false; CallByName(c, "OnDisable"); }
				foreach (GameObject g in l)
					foreach (Component c in g.components.ToArray())
						if (c.awoken && !c.destroyed) CallByName(c, "OnDestroy");
				go.transform.SetParentRaw(null);
				foreach (GameObject g in l) {
					StopCoroutines(g);
					g.destroyed = true;
					foreach (Component c in g.components) c.destroyed = true;
					all.Remove(g);
				}
			} else if (comp != null) {
				if (comp is Transform) { LogError("Destroying the transform component is not allowed."); return; }
				if (comp.enabledCalled) { comp.enabledCalled = false; CallByName(comp, "OnDisable"); }
				if (comp.awoken) CallByName(comp, "OnDestroy");
				if (comp is MonoBehaviour mb) StopCoroutines(mb);
				comp.destroyed = true;
				if (comp.go != null) comp.go.components.Remove(comp);
			} else obj.destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Copy(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) {
				// a plain asset (material, texture, ...): a shallow copy
				Object o = original.ShallowCopy();
				o.name = original.name + "(Clone)";
				return o;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			List<Component> copies = new List<Component>();
			GameObject root;
			defer++;
			try {
				root = CopyTree(src, null, map, made, copies);
				root.name = src.name + "(Clone)";
				root.transform.localPosition = position;
				root.transform.localRotation = rotation;
				root.transform.localScale = src.transform.localScale;
				foreach (Component c in copies) RemapFields(c, map);
				foreach (Component c in copies) {
					try { c.OnCopied(); }
					catch (Exception e) { LogException(c.GetType().Name + ".OnCopied", e); }
				}
			} finally { defer--; }
			Activate(made);
			if (original is GameObject) return root;
			object counterpart;
			return map.TryGetValue(original, out counterpart) ? (Object)counterpart : null;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> made, List<Component> copies)
		{
			GameObject g = new GameObject(src.name);
			g.tag = src.tag; g.act = src.act;
			made.Add(g);
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.SetParentRaw(parent);
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component k = (Component)c.ShallowCopy();
				k.go = g; k.destroyed = false; k.awoken = k.enabledCalled = k.started = false;
				g.components.Add(k);
				map[c] = k;
				copies.Add(k);
			}
			foreach (Transform child in src.transform.kids.ToArray()) CopyTree(child.go, g.transform, map, made, copies);
			return g;
		}

		// the copy's own fields: references into the copied hierarchy point to the copy's counterparts
		static void RemapFields(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Members)) {
					if (f.IsLiteral) continue;
					object v = f.GetValue(c);
					object r = Remap(v, map);
					if (!ReferenceEquals(v, r)) f.SetValue(c, r);
				}
			}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object) { object m; return map.TryGetValue(v, out m) ? m : v; }
			if (v is Array a) {
				Array copy = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList src = (IList)v, dst = (IList)Activator.CreateInstance(t, src.Count);
				foreach (object e in src) dst.Add(Remap(e, map));
				return dst;
			}
			return v;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (routine == null) { co.done = true; return co; }
			if (owner.destroyed || !GameObject.IsLive(owner.gameObject)) {
				LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner, owner)) c.done = true;
		}
		static void StopCoroutines(GameObject g)
		{
			foreach (Coroutine c in coroutines) if (ReferenceEquals(c.owner.go, g)) c.done = true;
		}

		// runs the routine to its next yield (whatever it yields, it goes on in a later frame)
		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(co.owner.GetType().Name + "." + RoutineName(co.routine), e); more = false; }
			if (!more) { co.done = true; return; }
			co.yieldFrame = Time.frameCount;
		}
		static string RoutineName(IEnumerator r)
		{
			string n = r.GetType().Name;		// "<Method>d__3" for an iterator
			int a = n.IndexOf('<'), b = n.IndexOf('>');
			return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
		}

		// after Update: every coroutine that yielded in an earlier frame goes on (those of destroyed or inactive objects stop)
		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) continue;
				if (co.owner.destroyed || !GameObject.IsLive(co.owner.go)) { co.done = true; continue; }
				if (Time.frameCount > co.yieldFrame) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}
	}
}
