/*
 * Why a store receipt is shown: bought, awarded, gifted or anything else.
 */
public enum ReceiptType
{
	PURCHASE,
	AWARD,
	GIFT,
	OTHER
}
