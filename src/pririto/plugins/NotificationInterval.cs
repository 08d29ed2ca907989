/*
 * How often a scheduled local notification repeats.
 */
namespace pririto.plugins
{
	public enum NotificationInterval
	{
		NONE,
		WEEKLY
	}
}
