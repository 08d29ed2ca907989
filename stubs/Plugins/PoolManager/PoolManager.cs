// Stand-in for PathologicalGames' PoolManager: PoolManager.Pools.Create makes a named SpawnPool on its own
// GameObject (the scripts only create one and set dontReparent; nothing spawns from it).
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		public SpawnPool Create(string poolName) { return new GameObject(poolName + "Pool").AddComponent<SpawnPool>(); }
	}

	public class SpawnPool : MonoBehaviour
	{
		public bool dontReparent;
	}
}
