// Stand-in for the Unity engine (3.x-era API): input (buttons, axes, keys, mouse, touches) fed by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public Touch(Vector2 position, TouchPhase phase) : this(position, phase, 0) { }
		public Touch(Vector2 position, TouchPhase phase, int fingerId)
		{
			this.position = position; this.phase = phase; this.fingerId = fingerId; deltaPosition = new Vector2();
		}
	}


	public static class Input
	{
		static HashSet<string> hostHeld = new HashSet<string>(), held = new HashSet<string>(), heldBefore = new HashSet<string>();
		static Dictionary<string, float> axesNext = new Dictionary<string, float>(), axes = new Dictionary<string, float>();
		static HashSet<string> keysNext = new HashSet<string>(), keys = new HashSet<string>();
		static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;	// pixels, y up (host-settable)

		public static void ResetState()
		{
			hostHeld.Clear(); held.Clear(); heldBefore.Clear(); axesNext.Clear(); axes.Clear();
			keysNext.Clear(); keys.Clear(); touches = new Touch[0]; mousePosition = new Vector3(0f, 0f, 0f);
		}

		// host: a virtual button ("Fire1") is held from now on, or released
		public static void SetButton(string name, bool isHeld) { if (isHeld) hostHeld.Add(name); else hostHeld.Remove(name); }
		// host: an axis value for the next frame only
		public static void SetAxis(string name, float value) { axesNext[name] = value; }
		// host: a key pressed and released within the next frame ("escape", "a", "return", ...)
		public static void PressKey(string name) { keysNext.Add(Norm(name)); }
		// host: the touches on the screen, kept until changed
		public static void SetTouches(params Touch[] t) { touches = t != null ? (Touch[])t.Clone() : new Touch[0]; }

		internal static void BeginFrame()
		{
			HashSet<string> s = heldBefore; heldBefore = held; held = s; held.Clear(); held.UnionWith(hostHeld);
			Dictionary<string, float> a = axes; axes = axesNext; axesNext = a; axesNext.Clear();
			HashSet<string> k = keys; keys = keysNext; keysNext = k; keysNext.Clear();
		}
		internal static void EndFrame() { axes.Clear(); keys.Clear(); }

		public static bool GetButtonDown(string name) { return held.Contains(name) && !heldBefore.Contains(name); }
		public static bool GetButtonUp(string name) { return !held.Contains(name) && heldBefore.Contains(name); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }

		public static bool GetKeyUp(string name) { return keys.Contains(Norm(name)); }

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		static string Norm(string name) { return (name ?? "").Trim().ToLowerInvariant(); }
	}
}
