// Stand-in for UnityEngine.WaitForSeconds: a coroutine yielding it resumes once Time.time has advanced by the seconds.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
