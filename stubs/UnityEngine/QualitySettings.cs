// Stand-in for UnityEngine.QualitySettings: the list of quality levels and the one in use.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static int level = 3;
		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
	}
}
