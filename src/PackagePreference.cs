/*
 * How the store chooses the packages it shows around the preferred one.
 */
public enum PackagePreference
{
	LAST_PURCHASE
}
