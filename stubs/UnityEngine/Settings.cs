// Stand-in for the Unity engine (3.x-era API): render and quality settings.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Material skybox;
		public static void ResetState() { ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f); skybox = null; }
		static RenderSettings() { ResetState(); }
	}

	public static class QualitySettings
	{
		static int level = 3;
		/// <summary>
		/// The stub ignores applyExpensiveChanges, which Unity honors.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
		public static void ResetState() { level = 3; }
	}
}
