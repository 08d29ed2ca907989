/*
 * Refreshes the bonus count on awake and on click, then opens the more-games popup. It passes the
 * popup whether bonus-collect was previously shown, a static flag shared by all instances and set
 * through the PreviouslyShownBonusCollect notification.
 */
using UnityEngine;

public class MoreGamesButton : MonoBehaviour {

	static bool prevShownBonusCollect = false;
	void Awake()
	{
		if(MoreGamesBonusManager.Instance != null)
		{
			MoreGamesBonusManager.Instance.OpportuneRefresh();
		}
		NotificationCenter.DefaultCenter.AddObserver(this, "PreviouslyShownBonusCollect");
	}
	
	void OnClick()
	{
		if(MoreGamesBonusManager.Instance != null)
		{
			MoreGamesBonusManager.Instance.OpportuneRefresh();
		}
		MoreGamesPopup moreGamesPopup = ConnectionlessPopupManager.EnableWindow<MoreGamesPopup> (128, true);
		moreGamesPopup.showBonusCollect = prevShownBonusCollect;
	}

	void PreviouslyShownBonusCollect(Notification n)
	{
		prevShownBonusCollect =(bool) n.data["ShownPopup"];
	}
}
