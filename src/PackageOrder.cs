/*
 * The order of an upsell's package buttons.
 */
public enum PackageOrder
{
	PRICE
}
