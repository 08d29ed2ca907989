// Stand-in for UnityEngine.Rigidbody: a body's physical settings; no physics step runs, so forces move nothing.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 angularVelocity;
		public float mass = 1f;
		public void AddForce(float x, float y, float z) { }
	}
}
