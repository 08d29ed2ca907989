/*
 * Ad formats: an interstitial between screens, or a prestitial before the game starts.
 */
namespace pririto.storage
{
	public enum TypesOfAds
	{
		INTERSTITIAL,
		PRESTITIAL
	}
}
