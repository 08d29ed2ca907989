// Stand-in for UnityEngine.KeyCode: the keys the game reads.
namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27, Period = 46, B = 98, E = 101, M = 109, U = 117, W = 119, Y = 121, RightShift = 303, LeftShift = 304 }
}
