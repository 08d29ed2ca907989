/*
 * The kinds of local notification the game schedules; None stands for all of them at once.
 */
namespace pririto.plugins
{
	public enum NotificationType
	{
		None,
		BONUS_CREDITS,
		DAILY_REMINDER,
		EGG_HATCH,
		HAPPY_HOUR
	}
}
