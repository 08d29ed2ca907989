// Stand-in for UnityEngine.HideInInspector: keeps a field out of the inspector.
namespace UnityEngine
{
	public sealed class HideInInspector : System.Attribute { }
}
