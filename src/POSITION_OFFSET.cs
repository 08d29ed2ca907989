/*
 * Queue positions of popups opened by the player: FROM_ACTIVE_WINDOW puts the window first, right
 * after the window on screen.
 */
public static class POSITION_OFFSET
{
	public const int FROM_ACTIVE_WINDOW = 0;
}
