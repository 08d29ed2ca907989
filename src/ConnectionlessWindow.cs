/*
 * Queue priorities of the connectionless popups (lower shows first; 128 is the usual default).
 */
public static class ConnectionlessWindow
{
	public static class WindowPriority
	{
		public const int MEDIUM_3 = 128;
	}
}
