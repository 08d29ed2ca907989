/*
 * On click, requests a video reward, sets the game-wide watched-ad flag and hides the standalone
 * watch-videos popup.
 */
using UnityEngine;

public class WatchVideoButton : MonoBehaviour
{
	void OnClick()
	{
		AdsWrapper.ShowVideoRewards();
		Set2xReward ();
		WatchVideosPopupStandalone window = ConnectionlessPopupManager.GetWindow<WatchVideosPopupStandalone>();

		NGUITools.SetActive(window.gameObject, false);        //close this popup
	}
	void Set2xReward() {
		Solitaire.hasWatchedAd = true;
	}

}
