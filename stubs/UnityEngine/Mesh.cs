// Stand-in for UnityEngine.Mesh: mesh geometry (none is drawn here).
namespace UnityEngine
{
	public class Mesh : Object { }
}
