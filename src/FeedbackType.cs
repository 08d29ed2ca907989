/*
 * The feedback overlays: a win, a loss, or a key earned.
 */
public enum FeedbackType
{
	WIN,
	LOSS,
	KEY
}
