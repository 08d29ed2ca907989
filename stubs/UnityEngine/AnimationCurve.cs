// Stand-in for UnityEngine.AnimationCurve: an editable curve shown in the inspector.
namespace UnityEngine
{
	[System.Serializable]
	public class AnimationCurve { }
}
