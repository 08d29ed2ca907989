// Stand-in for UnityEngine.Random: a seedable generator; the default seed is fixed so runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		static int _seed = 12345;
		static System.Random rng = new System.Random(_seed);
		public static int seed { get { return _seed; } set { _seed = value; rng = new System.Random(value); } }
		public static void InitState(int s) { seed = s; }
		public static float value { get { return rng.Next(0x1000001) / (float)0x1000000; } }
		public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static Vector2 insideUnitCircle
		{
			get
			{
				float a = value * 2 * Mathf.PI, r = Mathf.Sqrt(value);
				return new Vector2(Mathf.Cos(a) * r, Mathf.Sin(a) * r);
			}
		}
	}
}
