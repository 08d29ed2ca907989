// Stand-in for UnityEngine.RaycastHit: what a Physics ray cast found.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public float distance;
		public Vector2 textureCoord;
	}
}
