// Stand-in for UnityEngine.Animation: an animation player with no clips (no assets here), so nothing plays.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
		public bool Play() { return false; }
	}
}
