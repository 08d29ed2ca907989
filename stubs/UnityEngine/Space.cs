// Stand-in for UnityEngine.Space: the frame (world or local) a transform operation uses.
namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }
}
