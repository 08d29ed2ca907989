/*
 * Drives the bonus panel. It redraws the bonus and install ratios whenever the manager raises
 * refreshRatio, and hides itself when no collection is due. Collecting stamps the time, plays
 * coins and pays after a delay if the total is positive, then tweens the panel out. The increase
 * button routes to the more-games button and closes the panel the same way.
 */
using UnityEngine;
using pririto.plugins;

public class UIMoreGamesBonus : MonoBehaviour {
	public UILabel amountLabel;
	public UILabel installedLabel;
	public GameObject collectButton;
	public GameObject increaseButton;
	public TweenScale tweenScale;
	public TweenAlpha tweenAlpha;

	public GameObject coinAnimaion;
	
	bool registeredEvent = false;
	bool clickIncrementBonus = false;

	void OnEnable () {
		// Handlers are attached only on the first enable so repeated enables never stack them. The
		// refreshRatio handler is removed on destroy.
		if (!registeredEvent) {
			registeredEvent = true;
			UIEventListener.Get(collectButton).onClick += CollectButtonClick;
			UIEventListener.Get(increaseButton).onClick += IncreaseBonusButtonClick;
            MoreGamesBonusManager.refreshRatio += Refresh;
		}
		MoreGamesBonusManager.Instance.OpportuneRefresh();
		// The refresh runs before the due check, so the labels are current even if the panel hides
		// at once.
		if ( ! MoreGamesBonusManager.CanCollect) {
			NGUITools.SetActive(gameObject, false);
		}
	}

	void OnDisable() {
		tweenScale.Reset();
		tweenScale.enabled = false;
		tweenAlpha.Reset();
		tweenAlpha.enabled = false;
		coinAnimaion.SetActive(false);
		clickIncrementBonus = false;
	}

    void OnDestroy() {
        MoreGamesBonusManager.refreshRatio -= Refresh;
    }

	public void Refresh () {
		amountLabel.text = MoreGamesBonusManager.BonusRatioString;
		installedLabel.text = MoreGamesBonusManager.GamesInstalledRatio;
		NGUITools.SetActive(increaseButton, ! MoreGamesBonusManager.AllInstalled);
	}
	
	void PlayCoinEffect() {
		NGUITools.SetActive(coinAnimaion, true);
	}
	
	void ManagerAwardPlayer() {
		MoreGamesBonusManager.AwardPlayer();
	}

	void ShutOff() {
		NGUITools.SetActive(gameObject, false);
	}
	
	void CloseObject() {
		CancelInvoke();
		tweenScale.Play(true);
		tweenAlpha.Play(true);
		// ShutOff is timed to the scale tween's delay plus duration. CancelInvoke beforehand drops
		// any pending close.
		Invoke("ShutOff", tweenScale.duration + tweenScale.delay);
	}
	
	public void CollectButtonClick(GameObject sender) {
		if (MoreGamesBonusManager.CanCollect) {
			// Marking the bonus collected first makes a second click fail CanCollect, so it cannot
			// pay twice.
			MoreGamesBonusManager.CanCollect = false;
			CancelInvoke();
			bool didCollect = MoreGamesBonusManager.GetTotalBonus() > 0;
			if (didCollect) {
				this.PlayCoinEffect();
			}
			if (didCollect) {
				Invoke("ManagerAwardPlayer", 2);
			}
			// Example: with a positive total, coins start now, payment comes at 2 s and the close
			// at 2.5 s. With zero, the close comes after 0.1 s.
			Invoke ("CloseObject", didCollect ? 2.5f : 0.1f);
			clickIncrementBonus = false;
		}
	}
	
	public void IncreaseBonusButtonClick (GameObject sender)
	{
		MoreGamesBonusManager.Instance.GoIncreaseBonus(true);
		clickIncrementBonus = true;
		CloseObject();
	}
	void TryShowWatchVideos()
	{
		if (AdsWrapper.IsPurchaser ()) {
		} else if (FeatureLocker.IsFeatureUnlocked ("WATCH VIDEOS", (int)FeatureLocker.LockID.VIDEO_CHANNEL)) {
			ConnectionlessPopupManager.EnableWindow<WatchVideosPopupStandalone> (128, true);
		}

	}
}
