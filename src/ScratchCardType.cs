/*
 * The prize of the scratch card after a credits purchase.
 */
public enum ScratchCardType
{
	NONE,
	FREE_CREDITS_10,
	FREE_CREDITS_25,
	FREE_CREDITS_50,
	JACKPOT,
	INSTANT_BONUS_UPSELL
}
