// Stand-in for UnityEngine.SerializeField: marks a non-public field that Unity saves and copies.
namespace UnityEngine
{
	public sealed class SerializeField : System.Attribute { }
}
