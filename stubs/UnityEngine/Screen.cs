// Stand-in for UnityEngine.Screen: the screen of a phone held in landscape (1280x720); SetResolution
// changes the size and a fixed orientation turns it.
namespace UnityEngine
{
	public static class Screen
	{
		static ScreenOrientation _orientation;
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
		static Screen() { Reset(); }
		internal static void Reset()
		{
			width = 1280; height = 720; _orientation = ScreenOrientation.LandscapeLeft;
			autorotateToPortrait = autorotateToPortraitUpsideDown = autorotateToLandscapeLeft = autorotateToLandscapeRight = true;
		}
		/// <summary>
		/// The fullscreen argument is ignored here; Unity also switches full-screen mode with it.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
		public static ScreenOrientation orientation
		{
			get { return _orientation; }
			set
			{
				_orientation = value;
				bool portrait = value == ScreenOrientation.Portrait || value == ScreenOrientation.PortraitUpsideDown;
				bool landscape = value == ScreenOrientation.LandscapeLeft || value == ScreenOrientation.LandscapeRight;
				if ((portrait && width > height) || (landscape && height > width)) { int w = width; width = height; height = w; }
			}
		}
	}
}
