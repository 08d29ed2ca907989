/*
 * Why the store was opened, acted on when it closes.
 */
public enum StoreOpenedContext
{
	NONE,
	OUT_OF_CREDITS
}
