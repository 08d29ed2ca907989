/*
 * Shows this object only while interstitial ads are disabled, rechecking on the OnDataReady
 * notification; the remove-ads purchase event hides it no matter what the ads check would return.
 */
using UnityEngine;

public class EnableOnNoAds : MonoBehaviour
{
	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		NGUITools.SetActive(gameObject, !AdsWrapper.InterstitialAdsEnabled());

        RemoveAdsPurchasedHandler.RemoveAdsPurchased += HandleRemoveAdsPurchased;
	}

    private void HandleRemoveAdsPurchased(object sender, System.EventArgs e)
    {
        NGUITools.SetActive(gameObject, false);
    }
	
	private void OnDataReady()
	{
		NGUITools.SetActive(gameObject, !AdsWrapper.InterstitialAdsEnabled());
	}
}
