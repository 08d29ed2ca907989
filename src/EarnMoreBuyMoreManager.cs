/*
 * Keeps a buy-more and an earn-more button in step with the player's purchase status and the video
 * unlock. Check runs on Start and OnEnable, and again on each purchase, data-ready, server-update
 * and level-up notification. It picks one of three states: purchasers see only buy-more; other
 * players see earn-more only when videos are unlocked.
 */
using UnityEngine;

public class EarnMoreBuyMoreManager : OnDataReadySubscriber {
	public GameObject BuyMoreButton;
	public GameObject EarnMoreButton;
	[SerializeField]
	private bool showBuyMoreForNonPurchasers = false;
	[SerializeField]
	private bool buttonsCanBeNull = true;

	void Awake () {
		NotificationCenter.DefaultCenter.AddObserver(this, "OnPurchaseCompleted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnServerUpdate");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelUp");
	}

	void Start() {
		Check();
	}
	
	void OnLevelUp() {
		Check ();
	}
	
	void OnServerUpdate() {
		Check ();
	}
	
	void OnEnable() {
		Check ();
	}
	
	void OnPurchaseCompleted() {
		Check ();
	}
	
	void OnDataReady() {
		Check ();
	}
	
	public void Check() {
		// Both branches apply the same three-state table. The purchaser test comes first, so a
		// purchaser never sees earn-more, even when videos are unlocked.
		if (buttonsCanBeNull == false) {
			if(AdsWrapper.IsPurchaser ()) {
				NGUITools.SetActive(BuyMoreButton, true);
				NGUITools.SetActive(EarnMoreButton, false);
			} else if (FeatureLocker.IsFeatureUnlocked("WATCH VIDEOS",(int) FeatureLocker.LockID.VIDEO_CHANNEL)) {
				NGUITools.SetActive(BuyMoreButton, showBuyMoreForNonPurchasers);
				NGUITools.SetActive(EarnMoreButton, true);
			} else {
				NGUITools.SetActive(BuyMoreButton, showBuyMoreForNonPurchasers);
				NGUITools.SetActive(EarnMoreButton, false);
			}
		} else {
			//our buttons here CAN be null
			if(AdsWrapper.IsPurchaser ()) {
				if(BuyMoreButton != null) NGUITools.SetActive(BuyMoreButton, true);
				if(EarnMoreButton != null) NGUITools.SetActive(EarnMoreButton, false);
			} else if (FeatureLocker.IsFeatureUnlocked("WATCH VIDEOS",(int) FeatureLocker.LockID.VIDEO_CHANNEL)) {
				if(BuyMoreButton != null) NGUITools.SetActive(BuyMoreButton, showBuyMoreForNonPurchasers);
				if(EarnMoreButton != null) NGUITools.SetActive(EarnMoreButton, true);
			} else {
				if(BuyMoreButton != null) NGUITools.SetActive(BuyMoreButton, showBuyMoreForNonPurchasers);
				if(EarnMoreButton != null) NGUITools.SetActive(EarnMoreButton, false);
			}
		}
	}

}
