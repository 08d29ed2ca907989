/*
 * Queue priority of connectionless windows that show no interface of their own (such as the
 * window that waits and then shows an ad).
 */
public static class ConnectionlessWindowPriority
{
	public const int DoNotShowInterface = 128;
}
