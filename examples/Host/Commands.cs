using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The commands typed on standard input: they feed the stand-in's input, run frames and print
	/// what the screen shows.
	/// </summary>
	public static class Commands
	{
		public static void Do(string line, TextWriter output)
		{
			string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) return;
			string arg = w.Length > 1 ? w[1].Trim() : "";
			string[] nums = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (w[0])
			{
				case "wait":
					Engine.Run(Number(arg));
					break;
				case "screen":
					Screen(output);
					break;
				case "click":
					float x, y;
					if (nums.Length == 2 && Number(nums[0], out x) && Number(nums[1], out y)) ClickAt(x, y);
					else Click(arg, output);
					break;
				case "type":
					GUI.Type(arg);
					Frames(2);
					break;
				case "key":
					Input.PressKey(arg);
					Frames(2);
					break;
				case "press":
					Input.SetButton(arg, true);
					Frames(1);
					Input.SetButton(arg, false);
					Frames(1);
					break;
				case "hold":
					Input.SetButton(arg, true);
					Frames(1);
					break;
				case "release":
					Input.SetButton(arg, false);
					Frames(1);
					break;
				case "mouse":
					Input.SetAxis("Mouse X", nums.Length > 0 ? Number(nums[0]) : 0f);
					Input.SetAxis("Mouse Y", nums.Length > 1 ? Number(nums[1]) : 0f);
					Frames(1);
					break;
				case "scroll":
					Input.SetAxis("Mouse ScrollWheel", Number(arg));
					Frames(1);
					break;
				case "seed":
					UnityEngine.Random.seed = (int)Number(arg);
					break;
				case "close":
					Application.Quit();
					Frames(2);
					break;
				default:
					output.WriteLine("unknown command: " + w[0]);
					break;
			}
		}

		/// <summary>
		/// Prints the scene's name and what shows: the GUI controls of the last frame, the texts of
		/// live TextMeshes and GUITexts, the GUITextures by texture name (per parent object), the
		/// addresses opened and the discs in the air (not yet hit) as seen from the main camera.
		/// </summary>
		public static void Screen(TextWriter output)
		{
			output.WriteLine("Scene: " + Application.loadedLevelName);
			foreach (GUI.Drawn d in GUI.Controls)
				output.WriteLine(d.Kind + " '" + Flat(d.text) + "' [" + (int)d.rect.x + "," + (int)d.rect.y + "," + (int)d.rect.width + "," + (int)d.rect.height + "]");
			List<string> groups = new List<string>();
			Dictionary<string, List<string>> textures = new Dictionary<string, List<string>>();
			List<GameObject> discs = new List<GameObject>();
			foreach (GameObject g in Engine.Objects)
			{
				if (!Live(g)) continue;
				TextMesh tm = g.GetComponent<TextMesh>();
				Renderer r = g.GetComponent<Renderer>();
				if (tm != null && !string.IsNullOrEmpty(tm.text) && (r == null || r.enabled))
					output.WriteLine("Text '" + Flat(tm.text) + "'");
				GUIText gt = g.GetComponent<GUIText>();
				if (gt != null && gt.enabled && !string.IsNullOrEmpty(gt.text))
					output.WriteLine("GUIText '" + Flat(gt.text) + "'");
				GUITexture tx = g.GetComponent<GUITexture>();
				if (tx != null && tx.enabled && tx.texture != null)
				{
					string key = g.transform.parent != null ? g.transform.parent.gameObject.name : g.name;
					if (!textures.ContainsKey(key))
					{
						textures[key] = new List<string>();
						groups.Add(key);
					}
					textures[key].Add(tx.texture.name);
				}
				Taube disc = g.GetComponent<Taube>();
				if (g.tag == "tag_taube" && (disc == null || !disc.isHit)) discs.Add(g);
			}
			foreach (string key in groups) output.WriteLine("Textures " + key + ": " + Runs(textures[key]));
			foreach (string url in Application.OpenedURLs) output.WriteLine("Opened: " + url);
			Camera cam = Camera.main;
			if (cam == null) return;
			foreach (GameObject d in discs)
			{
				// the disc's direction in the camera's own axes
				Quaternion q = cam.transform.rotation;
				Vector3 v = d.transform.position - cam.transform.position;
				float right = Vector3.Dot(v, q * new Vector3(1f, 0f, 0f));
				float up = Vector3.Dot(v, q * new Vector3(0f, 1f, 0f));
				float ahead = Vector3.Dot(v, q * new Vector3(0f, 0f, 1f));
				float side = Mathf.Atan2(right, ahead) * Mathf.Rad2Deg;
				float high = Mathf.Atan2(up, Mathf.Sqrt(right * right + ahead * ahead)) * Mathf.Rad2Deg;
				output.WriteLine("Disc: " + F(side) + " deg right, " + F(high) + " deg up, " + F(v.magnitude) + " m");
			}
		}

		// what shows TEXT: a GUI button or label (clicked at its centre), else the object with a
		// collider at or above a live TextMesh (the pointer comes, presses, releases, leaves)
		static void Click(string text, TextWriter output)
		{
			GUI.Drawn found = null;
			for (int pass = 0; pass < 3 && found == null; pass++)
				foreach (GUI.Drawn d in GUI.Controls)
					if ((d.Kind == "Button" || d.Kind == "Label") && Matches(Flat(d.text), text, pass))
					{
						found = d;
						break;
					}
			if (found != null)
			{
				ClickAt(found.rect.x + found.rect.width / 2f, found.rect.y + found.rect.height / 2f);
				return;
			}
			GameObject target = null;
			for (int pass = 0; pass < 3 && target == null; pass++)
				foreach (GameObject g in Engine.Objects)
				{
					if (!Live(g)) continue;
					TextMesh tm = g.GetComponent<TextMesh>();
					if (tm == null || string.IsNullOrEmpty(tm.text) || !Matches(Flat(tm.text), text, pass)) continue;
					for (Transform t = g.transform; t != null && target == null; t = t.parent)
						if (t.gameObject.GetComponent<Collider>() != null) target = t.gameObject;
					if (target != null) break;
				}
			if (target == null)
			{
				output.WriteLine("nothing to click shows '" + text + "'");
				return;
			}
			Pointer(target);
		}

		// a click at a point in GUI coordinates (y down): the GUI takes it, else the object that
		// the camera's ray through the point meets
		static void ClickAt(float x, float y)
		{
			Input.mousePosition = new Vector3(x, UnityEngine.Screen.height - y, 0f);
			bool onGui = false;
			foreach (GUI.Drawn d in GUI.Controls)
				if (x >= d.rect.x && x < d.rect.x + d.rect.width && y >= d.rect.y && y < d.rect.y + d.rect.height) onGui = true;
			RaycastHit hit;
			Camera cam = Camera.main;
			if (cam == null && Camera.allCameras.Length > 0) cam = Camera.allCameras[0];
			if (!onGui && cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit))
			{
				Pointer(hit.collider.gameObject);
				return;
			}
			GUI.Click(new Vector2(x, y));
			Frames(3);
		}

		// the pointer comes onto the object, presses, releases and leaves, a frame apart
		static void Pointer(GameObject target)
		{
			string[] steps = { "OnMouseEnter", "OnMouseDown", "OnMouseUp", "OnMouseExit" };
			foreach (string step in steps)
			{
				if (target != null && Live(target)) target.SendMessage(step, SendMessageOptions.DontRequireReceiver);
				Frames(1);
			}
		}

		static void Frames(int n)
		{
			for (int i = 0; i < n && !Engine.HasQuit; i++) Engine.Frame();
		}

		// active (its own flag, as in this engine version) and not destroyed
		static bool Live(GameObject g)
		{
			return g != null && g.active;
		}

		// pass 0: equal, 1: starts with, 2: contains
		static bool Matches(string shown, string text, int pass)
		{
			if (pass == 0) return shown == text;
			if (pass == 1) return shown.StartsWith(text, StringComparison.Ordinal);
			return shown.Contains(text, StringComparison.Ordinal);
		}

		// one line: the text's lines joined by spaces
		static string Flat(string text)
		{
			List<string> parts = new List<string>();
			foreach (string l in (text ?? "").Replace("\r", "").Split('\n'))
				if (l.Trim().Length > 0) parts.Add(l.Trim());
			return string.Join(" ", parts);
		}

		// repeated names shortened: "hit5 preview*3 empty*21"
		static string Runs(List<string> names)
		{
			List<string> parts = new List<string>();
			for (int i = 0; i < names.Count; )
			{
				int j = i;
				while (j < names.Count && names[j] == names[i]) j++;
				parts.Add(j - i > 1 ? names[i] + "*" + (j - i) : names[i]);
				i = j;
			}
			return string.Join(" ", parts);
		}

		static float Number(string s)
		{
			float f;
			return Number(s, out f) ? f : 0f;
		}

		static bool Number(string s, out float f)
		{
			return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
		}

		static string F(float f)
		{
			return f.ToString("0.0", CultureInfo.InvariantCulture);
		}
	}
}
