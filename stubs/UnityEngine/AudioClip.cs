// Stand-in for UnityEngine.AudioClip: a sound asset (no sound is played here).
namespace UnityEngine
{
	public class AudioClip : Object { }
}
