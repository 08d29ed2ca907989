// Stand-in for UnityEngine.JointSpring: the spring settings of a hinge.
namespace UnityEngine
{
	public struct JointSpring
	{
		public float spring, targetPosition;
	}
}
