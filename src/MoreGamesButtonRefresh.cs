/*
 * Opens the more-games popup like MoreGamesButton but refreshes on Start instead of Awake, and
 * expects the bonus manager to exist. Its static flag is separate from that class's flag.
 */
using UnityEngine;

public class MoreGamesButtonRefresh : MonoBehaviour {

	static bool prevShownBonusCollect = false;
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "PreviouslyShownBonusCollect");	
	}
	void Start()
	{
		MoreGamesBonusManager.Instance.OpportuneRefresh();
	}
	void OnClick()
	{
		MoreGamesBonusManager.Instance.OpportuneRefresh();
		MoreGamesPopup moreGamesPopup = ConnectionlessPopupManager.EnableWindow<MoreGamesPopup> (128, true);
		moreGamesPopup.showBonusCollect = prevShownBonusCollect;

	}

	void PreviouslyShownBonusCollect(Notification n)
	{
		prevShownBonusCollect =(bool) n.data["ShownPopup"];
	}
}
