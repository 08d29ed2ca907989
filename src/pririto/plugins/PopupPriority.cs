/*
 * Queue priorities of the popups that follow the player's progress (lower shows first).
 */
namespace pririto.plugins
{
	public enum PopupPriority
	{
		LEVEL_UP = 1,
		VIRTUAL_GOOD_POPUPS_SLOT = 3
	}
}
