// Stand-in for UnityEngine.GUIElement: base of the old screen-space GUI components.
namespace UnityEngine
{
	public class GUIElement : Behaviour { }
}
