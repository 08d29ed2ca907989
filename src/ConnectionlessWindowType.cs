/*
 * The popups a ConnectionlessPopupButton can open.
 */
public enum ConnectionlessWindowType
{
	SECRET_GIFT
}
