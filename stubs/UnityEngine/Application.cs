// Stand-in for the Unity engine (3.x-era API): the application (levels, quitting, addresses, language).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// the two that the stand-in tells apart (see Application.systemLanguage)
	public enum SystemLanguage { English, German }

	public static class Application
	{
		static int level;
		static string levelName = "";
		internal static int pendingLevel = -1;		// LoadLevel asked for it; loaded at the end of the frame
		static bool quitting, cancelled;

		// every address given to OpenURL, in order (nothing is opened)
		public static List<string> OpenedURLs = new List<string>();

		public static int loadedLevel { get { return level; } }
		public static string loadedLevelName { get { return levelName; } }
		internal static void SetLoaded(int index, string name) { level = index; levelName = name ?? ""; }

		// the level is loaded at the end of the current frame
		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.SceneCount) {
				Engine.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = index;
		}
		public static void LoadLevel(string name)
		{
			int i = Engine.SceneIndex(name);
			if (i < 0) {
				Engine.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLevel = i;
		}

		// OnApplicationQuit goes to every component; unless one of them calls CancelQuit, the program ends (Engine.HasQuit)
		public static void Quit()
		{
			if (quitting) return;
			quitting = true; cancelled = false;
			try { Engine.SendToAll("OnApplicationQuit"); }
			finally { quitting = false; }
			if (!cancelled) Engine.HasQuit = true;
		}
		public static void CancelQuit() { if (quitting) cancelled = true; }

		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Console.Out.WriteLine("[open] " + url);
		}

		// German where the environment's LANG starts with "de", else English
		public static SystemLanguage systemLanguage
		{
			get {
				string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
				return lang.StartsWith("de", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.German : SystemLanguage.English;
			}
		}

		internal static void ResetState()
		{
			level = 0; levelName = ""; pendingLevel = -1; quitting = cancelled = false;
			OpenedURLs = new List<string>();
		}
	}
}
