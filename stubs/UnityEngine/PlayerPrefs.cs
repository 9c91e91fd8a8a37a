// Stand-in for the Unity engine (3.x-era API): player preferences kept in a text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	// File: env PLAYERPREFS, else playerprefs.txt in the working directory. One entry a line:
	// type (i, f, s) TAB key TAB value, with backslash, tab, CR and LF escaped in key and value.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string path;

		public static void ResetState() { data = null; path = null; }

		static Dictionary<string, object> D
		{
			get {
				if (data != null) return data;
				path = Environment.GetEnvironmentVariable("PLAYERPREFS");
				if (string.IsNullOrEmpty(path)) path = "playerprefs.txt";
				data = new Dictionary<string, object>();
				// Unity keeps preferences in a platform store such as the registry or a plist;
				// this stub reads a text file, and lines without exactly three fields or with
				// unparsable numbers are dropped.
				if (File.Exists(path)) foreach (string line in File.ReadAllLines(path, Encoding.UTF8)) {
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string k = Unesc(p[1]), v = Unesc(p[2]);
					int i; float f;
					if (p[0] == "i" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) data[k] = i;
					else if (p[0] == "f" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) data[k] = f;
					else if (p[0] == "s") data[k] = v;
				}
				return data;
			}
		}
		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n"); }
		static string Unesc(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					char n = s[++i];
					b.Append(n == 't' ? '\t' : n == 'r' ? '\r' : n == 'n' ? '\n' : n);
				} else b.Append(c);
			}
			return b.ToString();
		}

		public static void Save()
		{
			Dictionary<string, object> d = D;
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> e in d) {
				string t, v;
				if (e.Value is int) { t = "i"; v = ((int)e.Value).ToString(CultureInfo.InvariantCulture); }
				else if (e.Value is float) { t = "f"; v = ((float)e.Value).ToString("R", CultureInfo.InvariantCulture); }
				else { t = "s"; v = (string)e.Value; }
				b.Append(t).Append('\t').Append(Esc(e.Key)).Append('\t').Append(Esc(v)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(path, b.ToString(), new UTF8Encoding(false));
		}

		/// <summary>
		/// Each Set, and each DeleteKey that removes a key, rewrites the whole file at once,
		/// whereas Unity keeps changes in memory until Save or quit.
		/// </summary>
		static void Set(string key, object value) { D[key ?? ""] = value; Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { object v; return D.TryGetValue(key ?? "", out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return D.TryGetValue(key ?? "", out v) && v is float ? (float)v : 0f; }
		public static string GetString(string key) { object v; return D.TryGetValue(key ?? "", out v) && v is string ? (string)v : ""; }

		public static bool HasKey(string key) { return D.ContainsKey(key ?? ""); }
		public static void DeleteKey(string key) { if (D.Remove(key ?? "")) Save(); }
	}
}
