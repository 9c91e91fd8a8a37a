// Stand-in for the Unity engine (3.x-era API): random numbers (seedable, so tests can repeat a run).
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();
		static int lastSeed;

		public static int seed { get { return lastSeed; } set { lastSeed = value; rng = new System.Random(value); } }
		// in [0, 1], both ends included
		public static float value { get { return rng.Next(0, (1 << 24) + 1) / (float)(1 << 24); } }
		// in [min, max], both ends included
		public static float Range(float min, float max) { return min + (max - min) * value; }
		// in [min, max), the maximum excluded; min when the range is empty
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }

		internal static void ResetState() { lastSeed = 0; rng = new System.Random(); }
	}
}
