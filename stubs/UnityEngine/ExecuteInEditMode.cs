// Stand-in for UnityEngine.ExecuteInEditMode: lets a script run in the editor (no editor here).
namespace UnityEngine
{
	public sealed class ExecuteInEditMode : System.Attribute { }
}
