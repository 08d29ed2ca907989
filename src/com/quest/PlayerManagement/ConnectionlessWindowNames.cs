/*
 * Queue slots of the named connectionless windows.
 */
namespace com.quest.PlayerManagement
{
	public static class ConnectionlessWindowNames
	{
		public const int LimitedTimePackage = 130;
	}
}
