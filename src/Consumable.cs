/*
 * What the store sells and the receipts show: the currencies and the kinds of packages.
 */
public enum Consumable
{
	credits,
	keys,
	eggs,
	powerups,
	powerspins,
	freecards,
	bundles,
	coupons,
	chest,
	special,
	sale,
	subscription
}
