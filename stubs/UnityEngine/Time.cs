// Stand-in for the Unity engine (3.x-era API): game time. A frame is 0.02 s of real time; the engine (Engine.Frame) advances it.
namespace UnityEngine
{
	public static class Time
	{
		internal const float FrameSeconds = 0.02f;
		internal static double now;		// the sum kept in double, handed out as float
		static float scale = 1f, delta, fixedDelta = 0.02f;
		static int frames;

		public static float time { get { return (float)now; } }
		// game seconds of this frame (the fixed step inside FixedUpdate)
		public static float deltaTime { get { return delta; } }
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
		public static float fixedDeltaTime { get { return fixedDelta; } set { fixedDelta = value; } }
		public static int frameCount { get { return frames; } }

		internal static void NextFrame()
		{
			frames++;
			delta = FrameSeconds * scale;
			now += delta;
		}
		internal static void SetDelta(float d) { delta = d; }

		internal static void ResetState()
		{
			now = 0.0; scale = 1f; delta = 0f; fixedDelta = 0.02f; frames = 0;
		}
	}
}
