// Stand-in for the Unity engine (3.x-era API): the screen (size, resolutions, cursor).
namespace UnityEngine
{
	public struct Resolution
	{
		public int width, height, refreshRate;
		public Resolution(int width, int height) { this.width = width; this.height = height; refreshRate = 60; }
	}

	public static class Screen
	{
		static int w, h;
		static Resolution[] res;
		public static bool fullScreen, showCursor, lockCursor;

		static Screen() { ResetState(); }
		public static void ResetState()
		{
			w = 1024; h = 768; fullScreen = false; showCursor = true; lockCursor = false;
			res = new Resolution[] { new Resolution(640, 480), new Resolution(800, 600), new Resolution(1024, 768) };
		}
		public static int width { get { return w; } }
		public static int height { get { return h; } }
		// the full-screen sizes, smallest first; the last is the display's native size (host-settable)
		public static Resolution[] resolutions
		{
			get { return (Resolution[])res.Clone(); }
			set { res = value != null ? (Resolution[])value.Clone() : new Resolution[0]; }
		}
		// the display's native size
		public static Resolution currentResolution
		{
			get { return res.Length > 0 ? res[res.Length - 1] : new Resolution(w, h); }
		}
		public static void SetResolution(int width, int height, bool full) { w = width; h = height; fullScreen = full; }
	}
}
