// Stand-in for UnityEngine.AudioType: the format of an audio file.
namespace UnityEngine
{
	public enum AudioType { UNKNOWN = 0, ACC = 1 }
}
