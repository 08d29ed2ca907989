// Stand-in for UnityEngine.AudioListener: the master volume (no audio device here).
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
