// Stand-in for UnityEngine.Touch: one finger on the screen.
namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}
}
