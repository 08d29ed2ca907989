// Stand-in for UnityEngine.GUISkin: the styles of the immediate-mode GUI controls.
namespace UnityEngine
{
	public class GUISkin : ScriptableObject
	{
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle();
		public GUIStyle horizontalScrollbar = new GUIStyle(), horizontalScrollbarThumb = new GUIStyle();
		public GUIStyle verticalScrollbar = new GUIStyle(), verticalScrollbarThumb = new GUIStyle();
	}
}
