// Stand-in for the Unity engine (3.x-era API): the immediate-mode GUI; every control drawn is recorded for the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;
		public GUIStyle() { }
	}

	public static class GUI
	{
		public class Drawn
		{
			public string Kind;		// "Box", "Label", "Button", "TextField"
			public Rect rect;
			public string text;
			public override string ToString() { return Kind + " (" + rect.x + "," + rect.y + " " + rect.width + "x" + rect.height + ") \"" + text + "\""; }
		}

		// the controls of the last completed frame, in drawing order
		public static List<Drawn> Controls = new List<Drawn>();
		static List<Drawn> current = new List<Drawn>();
		static bool clickNext, clickNow; static Vector2 clickNextAt, clickAt;
		static string typedNext = "", typed = "";
		static int field, focus = -1;	// text fields are known by their order of drawing in a frame

		public static void ResetState()
		{
			Controls = new List<Drawn>(); current = new List<Drawn>();
			clickNext = clickNow = taken = fieldTook = false; typedNext = typed = ""; field = 0; focus = -1;
		}
		// host: a click at a point in GUI coordinates (pixels, y down), handled in the next frame
		public static void Click(Vector2 guiPoint) { clickNext = true; clickNextAt = guiPoint; }
		// host: text typed into the field that has the keyboard, in the next frame
		public static void Type(string text) { typedNext += text ?? ""; }

		internal static void BeginFrame()
		{
			current = new List<Drawn>();
			clickNow = clickNext; clickAt = clickNextAt; clickNext = false;
			typed = typedNext; typedNext = ""; field = 0;
		}
		internal static void EndFrame()
		{
			if (clickNow && !fieldTook) focus = -1;	// a click on no text field takes the keyboard away
			clickNow = taken = fieldTook = false; typed = "";
			Controls = current;
		}
		static bool taken, fieldTook;

		static void Record(string kind, Rect r, string text) { current.Add(new Drawn { Kind = kind, rect = r, text = text ?? "" }); }
		static bool Holds(Rect r, Vector2 p) { return p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height; }
		// the pending click, if it is inside r; the first control that takes it uses it up
		static bool Take(Rect r)
		{
			if (!clickNow || taken || !Holds(r, clickAt)) return false;
			taken = true;
			return true;
		}

		public static void Box(Rect position, string text) { Record("Box", position, text); }
		public static void Label(Rect position, string text) { Record("Label", position, text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text); }
		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", position, text);
			return Take(position);
		}
		public static string TextField(Rect position, string text, GUIStyle style) { return TextField(position, text, -1, style); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			int me = field++;
			if (Take(position)) { focus = me; fieldTook = true; }
			string s = text ?? "";
			if (focus == me && typed.Length > 0) {
				foreach (char c in typed) if (maxLength < 0 || s.Length < maxLength) s += c;
				typed = "";
			}
			Record("TextField", position, s);
			return s;
		}
	}
}
