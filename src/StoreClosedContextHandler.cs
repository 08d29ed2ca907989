/*
 * Singleton that watches OnStoreClose notifications and registers again after each level load. If
 * the store was opened because the player ran out of credits and is not a purchaser, it opens the
 * watch-videos popup in the out-of-credits context. The context then returns to NONE.
 */
using UnityEngine;

public class StoreClosedContextHandler : MonoSingleton<StoreClosedContextHandler>
{	
	public StoreOpenedContext Context;
	
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreClose");
	}
	
	void OnLevelWasLoaded()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreClose");
	}
	
	void OnStoreClose()
	{
		if(StoreController.LogDebug) Debug.LogWarning("StoreClosedContextManager.OnStoreClose() ~~ Context:" + this.Context);
		
		if(this.Context == StoreOpenedContext.OUT_OF_CREDITS && !AdsWrapper.IsPurchaser())
		{
			EarnMoreWindow.SetContext(EarnMoreWindow.Context.OutOfCredits);
			ConnectionlessPopupManager.EnableWindow<WatchVideosPopupStandalone>(128, true);
		}

		Context = StoreOpenedContext.NONE;
	}
}
