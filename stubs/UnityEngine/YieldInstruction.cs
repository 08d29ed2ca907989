// Stand-in for UnityEngine.YieldInstruction: base of what a coroutine can yield to wait.
namespace UnityEngine
{
	public class YieldInstruction { }
}
