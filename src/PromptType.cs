/*
 * The buttons of the store's message popup.
 */
public enum PromptType
{
	OK,
	OKAY,
	CLOSE,
	OK_CLOSE
}
