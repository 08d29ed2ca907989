// Stand-in for UnityEngine.Collider: a switchable hit area; its bounds are where Physics finds it.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
}
