// Stand-in for UnityEngine.Joint: a physics joint (no physics runs here).
namespace UnityEngine
{
	public class Joint : Component { }
}
