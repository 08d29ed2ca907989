/*
 * Shows the player's VIP level, a progress slider and a progress text, all read from VipHandler.
 * Awake subscribes to notifications and initializes once. Later enables and "UpdatePlayerVIPBar"
 * notifications call Refresh, which hands the slider the new progress, the level gain and this
 * GameObject. The level label then starts at the previously seen level, is stepped up by
 * OnMaxUpReached and is set to the handler's level by OnProgressTweenComplete.
 */
using UnityEngine;
using System.Collections;

public class VIPBarDisplay : MonoBehaviour
{

	[SerializeField]
	[Tooltip("The level of VIPness")]
	public UILabel vipLevel;

	[SerializeField]
	[Tooltip("Label that displays info about the VIP progress (Example: [ 15 / 30 ] )")]
	public UILabel vipProgressLabel;

	[SerializeField]
	[Tooltip("UI Slider that repsents the VIP progress")]
	SmoothUISlider progressSlider;

	[Tooltip("?")]
	[SerializeField]
	UIButton helpButton;

	[SerializeField]
	[Tooltip("Glow effect that activates on a VIP level change")]
	Transform vipLevelUpGlow;

	[SerializeField]
	[Tooltip("Show points earned this level / points to earn this level instead of total vip points")]
	bool showLevelSpecificProgress;

	[SerializeField]
	bool PostUpdateVIPStatsNotifications;

	int vipLevelPrevious;
	int vipLevelValue;

	/// <summary>
	/// Awake and OnEnable both run on first activation, so this flag stops a second setup and turns
	/// later enables into refreshes.
	/// </summary>
	bool initialized;

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnPurchaseCompleted");
		NotificationCenter.DefaultCenter.AddObserver(this, "UpdatePlayerVIPBar");

		if(helpButton != null){
			UIEventListener.Get(helpButton.gameObject).onClick += helpButtonClicked;
		}

		Initialize();
	}

	void OnEnable()
	{
		//If it hasn't been initialized, do it now
		if(!initialized) {
			Initialize();
		} else {
			Refresh();
		}
	}

	public void Initialize()
	{
		if (initialized) { return; }

		vipLevelPrevious = GetVIPLevel();
		vipLevelValue = GetVIPLevel();
		progressSlider.SetSlider(GetVIPProgress());

		vipProgressLabel.text = GetVIPProgressInfo();

		initialized = true;
	}

	public void Refresh()
	{
		// This is the number of levels gained since the last refresh: for example, previous 3 and
		// current 5 give 2.
		int IncreasePerLevel = GetVIPLevel() - vipLevelPrevious;
		// The max-level branch neither posts stats nor updates vipLevelPrevious.
		if (VipHandler.Instance.IsMaxLevel())
		{
			//Just display max
			vipLevel.text = GetVIPLevel().ToString();

			progressSlider.SetSliderValue(GetVIPProgress(), IncreasePerLevel, this.gameObject);

			vipProgressLabel.text = "MAXIMUM VIP!";
		}
		else
		{
			// The label starts at the old level so it can count up as the slider fills.
			// vipLevelPrevious is updated only afterwards, so the next refresh measures from here.
			vipLevelValue = vipLevelPrevious;
			vipLevel.text = vipLevelValue.ToString();

			progressSlider.SetSliderValue(GetVIPProgress(), IncreasePerLevel, this.gameObject);

			vipProgressLabel.text = GetVIPProgressInfo();
			PostUpdateVIPStats();

			vipLevelPrevious = GetVIPLevel();
		}
	}

	int GetVIPLevel()
	{
		return VipHandler.Instance.GetVIPLevel(-1);
	}

	float GetVIPProgress()
	{
		return VipHandler.Instance.GetLevelProgressPercent(-1);
	}

	public string GetVIPProgressInfo()
	{
		// This gives per-level text such as "15 / 30" instead of the total point count.
		if(showLevelSpecificProgress){
			return VipHandler.Instance.GetPointsEarnedThisLevel(-1).ToString() + " / " + VipHandler.Instance.GetTotalPointsToEarnThisLevel(-1).ToString();
		}

		return VipHandler.Instance.TotalPlayerPoints.ToString();
	}

	public float GetDisplayedPercent()
	{
		return progressSlider.sliderValue;
	}

	public void ShowSlider(bool value)
	{
		NGUITools.SetActive(progressSlider.gameObject, value);
	}

	void OnPurchaseCompleted()
	{
	}

	void UpdatePlayerVIPBar(Notification notification)
	{
		Refresh();
	}

	void PostUpdateVIPStats()
	{
		if ( !PostUpdateVIPStatsNotifications ) { return; }

		Hashtable hash = new Hashtable();
		// In Refresh this holds the old level, but in OnMaxUpReached it holds the stepped-up
		// level.
		hash.Add ("previousLevel", vipLevelValue);
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdateVIPStats", hash);
	}

	void OnMaxUpReached()
	{
		// Update VIP Level
		NGUITools.SetActive(vipLevelUpGlow.gameObject, true);

		// The displayed level stops rising at 25.
		if (vipLevelValue < 25)
		{
			vipLevelValue++;
		}
		
		vipLevel.text = vipLevelValue.ToString();

		PostUpdateVIPStats();
	}

	void OnProgressTweenComplete()
	{
		vipLevel.text = GetVIPLevel().ToString();
	}

	void helpButtonClicked( GameObject sender )
	{
		StoreViewUI.GetInstance().ShowVipWindow();
	}
}
