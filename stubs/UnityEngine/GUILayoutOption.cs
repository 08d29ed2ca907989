// Stand-in for UnityEngine.GUILayoutOption: a size hint for a GUILayout control.
namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
		internal GUILayoutOption() { }
	}
}
