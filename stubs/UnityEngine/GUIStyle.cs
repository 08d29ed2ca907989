// Stand-in for UnityEngine.GUIStyle: the look of an immediate-mode GUI control (nothing is drawn).
namespace UnityEngine
{
	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public float fixedWidth, fixedHeight;
		public static GUIStyle none { get { return new GUIStyle(); } }
	}
}
