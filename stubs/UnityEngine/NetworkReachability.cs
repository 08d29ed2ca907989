// Stand-in for UnityEngine.NetworkReachability: whether and how the network can be reached.
namespace UnityEngine
{
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
}
