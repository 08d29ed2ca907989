// Stand-in for UnityEngine.HingeJoint: a hinge that keeps its spring settings; no physics step runs,
// so it does not turn.
namespace UnityEngine
{
	public class HingeJoint : Joint
	{
		public JointSpring spring;
		public bool useSpring;
		public float velocity { get { return 0f; } }
	}
}
