// Stand-in for UnityEngine.Caching: the download cache, always ready (WWW.LoadFromCacheOrDownload keeps no cache).
namespace UnityEngine
{
	public static class Caching
	{
		public static bool ready { get { return true; } }
	}
}
