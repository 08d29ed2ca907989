/*
 * Drives a window that offers a rewarded video. Each redraw shows the enabled video button and the
 * close button. A click either plays video rewards at once or shows a loading state while waiting
 * up to five seconds for an offer download. A static caller context records why the window was
 * opened. On close, an out-of-credits context queues a DelayedShowAds window, unless a video was
 * clicked while the window was open, and the context is then reset.
 */
using UnityEngine;
using System.Collections;

public class EarnMoreWindow : MonoBehaviour
{
	public bool watchedVideoWhileThisWasLastOpen = false;

	public enum Context
	{
		None,
		OutOfCredits
	}
	private bool gameHasVideos = true;
	private bool VideosAvailable
	{
		get { return AdsWrapper.VideoRewardsAvailable(); }
	}

	[SerializeField]
	private GameObject videoButton_enabled;
	[SerializeField]
	private GameObject videoButton_loading;
	[SerializeField]
	private GameObject videoButton_disabled;
	[SerializeField]
	private GameObject closeButton;

	// Use this for initialization
	void Start ()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnVideoFinished");

		Redraw();
	}

	/// <summary>
	/// Registered in Start through the notification center; resets the buttons after a video ends.
	/// </summary>
	private void OnVideoFinished ()
	{
		Debug.Log("~~~~~~~~~~~~~~~~~~~~> OnVideoFinished.");
		Redraw();
	}

	private void OnEnable ()
	{
		Redraw();
	}
	private void OnDisable ()
	{
		// A video click skips the follow-up interstitial, and returning here also leaves
		// callerContext unchanged for the next open.
		if (watchedVideoWhileThisWasLastOpen)
		{
			return;
		}

		if (callerContext == Context.None)
		{
			return;
		}

		if (callerContext == Context.OutOfCredits)
		{
			DelayedShowAds ds = ConnectionlessPopupManager.GetWindow<DelayedShowAds>();
			ds.SetContext(InterstitialContext.OOCFLOW);
			ConnectionlessPopupManager.EnableWindow<DelayedShowAds>(ConnectionlessWindowPriority.DoNotShowInterface, true);
		}
		SetContext(Context.None);
	}

	/// <summary>
	/// Static, so every instance shares it, and it must be set before the window closes to have any
	/// effect.
	/// </summary>
	private static Context callerContext = Context.None;
	public static void SetContext (Context theCallerContext)
	{
		callerContext = theCallerContext;
	}

	private void Redraw ()
	{
		NGUITools.SetActive(videoButton_enabled, true);
		NGUITools.SetActive(videoButton_loading, false);
		NGUITools.SetActive(videoButton_disabled, false);
		
		if (null != closeButton)
		{
			NGUITools.SetActive(closeButton, true);
		}
	}

	void OnApplicationPause (bool pauseStatus)
	{
		if (!pauseStatus)
		{
			Redraw();
		}
	}
	
	private void videoClicked ()
	{
		watchedVideoWhileThisWasLastOpen = true;
		Debug.Log("%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%% VIDEO CLICKED");
		if (SponsorPayPlugin.OffersAvailable)
		{
			watchVideoCallback(true);
		}
		else
		{
			NGUITools.SetActive(videoButton_enabled, false);
			if (null != closeButton)
			{
				NGUITools.SetActive(closeButton, false);
			}
			NGUITools.SetActive(videoButton_loading, true);

			// The timeout and the download subscription race; whichever reaches watchVideoCallback
			// first decides between playing rewards and showing the disabled button.
			StartCoroutine(waitForTimeout(5.0f));

			SponsorPayPlugin.Instance.SubscribeToDownload(watchVideoCallback);
		}
	}

	IEnumerator waitForTimeout (float seconds)
	{
		yield return new WaitForSeconds(seconds);
		watchVideoCallback(false);
	}

	private void watchVideoCallback (bool success)
	{
		// Cancels a pending five-second timeout so it cannot report failure after a result has
		// already arrived.
		StopAllCoroutines();

		if (success)
		{
			AdsWrapper.ShowVideoRewards();
		}
		else
		{
			NGUITools.SetActive(videoButton_loading, false);
			if (null != closeButton)
			{
				NGUITools.SetActive(closeButton, true);
			}
			NGUITools.SetActive(videoButton_disabled, true);
		}
	}
}
