// Stand-in for UnityEngine.GUIText: a screen-space text that keeps its string (nothing is drawn).
namespace UnityEngine
{
	public class GUIText : GUIElement
	{
		public string text;
	}
}
