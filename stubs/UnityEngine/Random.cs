// Stand-in for UnityEngine.Random: a seedable generator; the default seed is fixed so runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		const int DefaultSeed = 12345;
		static int _seed = DefaultSeed;
		static System.Random rng = new System.Random(_seed);
		internal static void Reset() { seed = DefaultSeed; }
		public static int seed { get { return _seed; } set { _seed = value; rng = new System.Random(value); } }
		public static float value { get { return rng.Next(0x1000001) / (float)0x1000000; } }
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (max - min) * value; }
	}
}
