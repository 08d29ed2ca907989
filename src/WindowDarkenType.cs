/*
 * How the screen behind a queued window is dimmed: not at all, fully, or by a banner strip.
 */
public enum WindowDarkenType
{
	None,
	Full,
	Banner
}
