/*
 * The currency a game theme shows in the store and the currency icons.
 */
public enum StoreCurrencySprites
{
	Credits,
	Coins,
	Chips,
	Cash,
	GoldChips
}
