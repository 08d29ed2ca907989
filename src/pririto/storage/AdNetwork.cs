/*
 * The ad networks AdsWrapper can choose, or none.
 */
namespace pririto.storage
{
	public enum AdNetwork
	{
		No_Ads,
		Chartboost,
		Applovin
	}
}
