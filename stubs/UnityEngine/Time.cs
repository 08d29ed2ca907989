// Stand-in for UnityEngine.Time: frame time, advanced by PlayerLoop.FrameTime each frame (scaled by timeScale) so runs repeat exactly.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale = 1f;

		internal static void Advance(float step)
		{
			frameCount++;
			realtimeSinceStartup += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; }
	}
}
