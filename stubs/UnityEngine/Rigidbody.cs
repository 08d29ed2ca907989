// Stand-in for UnityEngine.Rigidbody: a body's physical settings; no physics step runs, so forces move nothing.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f;
		public bool isKinematic;
		public void AddForce(float x, float y, float z) { }
	}
}
