// Stand-in for UnityEngine.GUI: the immediate-mode GUI; nothing is drawn and no control is clicked.
namespace UnityEngine
{
	public static class GUI
	{
		static GUISkin _skin;
		public static Color color = Color.white;
		public static GUISkin skin { get { return _skin ?? (_skin = new GUISkin()); } set { _skin = value; } }
		public static void Box(Rect position, string text) { }
		public static void Label(Rect position, string text) { }
	}
}
