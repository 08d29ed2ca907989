/*
 * Tracks a cross-promotion bonus: each package listed by InstalledAppsPlugin that reports
 * installed adds amountPerInstall to a static total. Refresh and RefreshSlowly ask the plugin to
 * update, recount games and bonus into the shared static fields, then raise refreshRatio so
 * listeners redraw. OpportuneRefresh runs that count on resume and when installed-app results
 * arrive. CanCollect allows collection once per collectInterval, measured from the player's stored
 * last collection time, and AwardPlayer pays the current total.
 */
using System;
using pririto.plugins;
using UnityEngine;

public class MoreGamesBonusManager : MonoBehaviour {
	public static int amountPerInstall = 10;
    public delegate void RefreshBonusRatio();
    public static event RefreshBonusRatio refreshRatio;

	static int totalBonus;
	static int totalPossible;
	static int gamesInstalled;
	static int gamesPossible;
	public static bool hasCollectLoginBonus;

	public static string BonusRatioString {
		get {
			// Example: 3 of 5 installed at 10 per install gives "$30 / $50".
			return "$" + totalBonus + " / " + "$" + totalPossible;
		}
	}

	public static string GamesInstalledRatio {
		get {
			return gamesInstalled.ToString() + " / " + gamesPossible.ToString();
		}
	}

	public static bool AllInstalled {
		get {
			if (gamesPossible == 0) {
				return false;
			}
			else {
				// Uses integer division, so the quotient reaches 1 only once gamesInstalled
				// reaches gamesPossible. Zero possible games returns false instead of dividing by
				// zero.
				return gamesInstalled/gamesPossible >= 1;
			}
		}
	}

	public static int TotalBonus {
		get {
			return totalBonus;
		}
	}

	public static bool CanShowMoreGames
	{
		get
		{
			return FeatureLocker.IsFeatureUnlocked("BONUS BONUS",(int)FeatureLocker.LockID.BONUS_BONUS);
		}
	}
	
	public static bool CanCollect {
		get {
			if ( ! CanShowMoreGames)
			{
				return false;
			}
			// The stale PlayerPrefs key is removed on every read or write of CanCollect.
			DeleteOldKey ();
			double seconds = (System.DateTime.UtcNow - App.Player.Properties.last_more_games_bonus).TotalSeconds;
			// More than one full day must have passed since last_more_games_bonus, which is
			// compared against UTC now.
			return seconds > collectInterval;
		}
		
		set {
			DeleteOldKey ();
			// Setting false stamps the current UTC time and saves the player, which starts a new
			// interval. Setting true does nothing beyond the old-key cleanup.
			if ( ! value) {
				App.Player.Properties.last_more_games_bonus = System.DateTime.UtcNow;
				App.Player.SaveState();
			}
		}
	}
	
	public static int GetTotalBonus() {
		return totalBonus;
	}
	
	const string old_can_show_key = "CanShowBonusBonus";
	
	static void DeleteOldKey() {
		if (PlayerPrefs.HasKey(old_can_show_key)) {
			PlayerPrefs.DeleteKey(old_can_show_key);
		}
	}
	
	public const double collectInterval = 86400f;		//one day in seconds
	
	/*
		INSTANCE
	*/
	static MoreGamesBonusManager mInstance = null;
	/*
		END OF INSTANCE
	*/
	
	public static MoreGamesBonusManager Instance {
		get {
			if (mInstance == null) {
				mInstance = FindObjectOfType(typeof (MoreGamesBonusManager)) as MoreGamesBonusManager;
			}
			
			return mInstance;
		}
	}
	
	void Start () {
		if (MonoSingletonSelfGenerating<GameOfTheWeek>.Instance == null)
		{
			Debug.LogError("MoreGamesBonusManager : Cannot create an instance of GameOfTheWeek monosinglenton-selfgenerating");
		}
		NotificationCenter.DefaultCenter.AddObserver(this, "OnInstalledAppsResponded");
	}
	
	public void OpportuneRefresh () {
		// Stops this component's coroutines and then recounts directly through RefreshSlowly.
		StopAllCoroutines();
		DelayedRefresh();
	}

    void DelayedRefresh() {
		RefreshSlowly();
	}

    void OnApplicationPause (bool pauseState) {
        if (!pauseState) {
            OpportuneRefresh();
        }
    }
	
	public void Refresh(string messageFromNative = "") {
		if (messageFromNative != string.Empty) {
			Debug.Log("NETWORKBONUSMANAGER REFRESH FROM NATIVE!");
		}
		RefreshPackages();
		// Totals are rebuilt from zero, so repeated calls never accumulate. An empty list yields 0
		// / 0 and still notifies listeners.
		gamesInstalled = 0;
		totalBonus = 0;
		totalPossible =  InstalledAppsPlugin.PackagesToCheck.Length * amountPerInstall;
		gamesPossible = InstalledAppsPlugin.PackagesToCheck.Length;
		if (InstalledAppsPlugin.PackagesToCheck.Length > 0) {
			for (int i = 0; i < InstalledAppsPlugin.PackagesToCheck.Length; i++) {
				bool installed = InstalledAppsPlugin.PackagesToCheck[i].isInstalled;
				if (installed) {
					gamesInstalled++;
					totalBonus += amountPerInstall;
				}
			}
			if (refreshRatio != null) {
				refreshRatio();
			}
		}
		else {
			if (refreshRatio != null) {
				refreshRatio();
			}
		}
	}
	
	public void RefreshSlowly(string messageFromNative = "") {
        RefreshPackages();
		gamesInstalled = 0;
		totalBonus = 0;
		totalPossible =  InstalledAppsPlugin.PackagesToCheck.Length * amountPerInstall;
		gamesPossible = InstalledAppsPlugin.PackagesToCheck.Length;

		for (int i = 0; i < InstalledAppsPlugin.PackagesToCheck.Length; i++) {
			bool installed = InstalledAppsPlugin.PackagesToCheck[i].isInstalled;
			if (installed) {
				gamesInstalled++;
				totalBonus += amountPerInstall;
			}
		}
        if (refreshRatio != null) {
            refreshRatio();
        }
	}

	public void RefreshPackages ()
	{
		InstalledAppsPlugin.UpdateInstalledApps();
	}
	
	public static void AwardPlayer() {
		// Pays whatever totalBonus the last refresh counted. No collection check is made here.
		App.Player.AddCredits(totalBonus);
		NotificationCenter.DefaultCenter.PostNotification(null, "UpdatePlayerStats");
	}

	public void ShowNetworkBonus () {
	}
	
	public void ShowNetworkBonusPrompt () {
		if (CanShowMoreGames)
		{
			ConnectionlessPopupManager.EnableWindow<MoreGamesPopup> (0, true);
		}
	}
	
	/// <summary>
	/// Records the click when it comes from the bonus popup, then sends OnClick to the object
	/// tagged MoreGamesButton if one exists.
	/// </summary>
	public void GoIncreaseBonus (bool fromBonusPopup = true) {
		if (fromBonusPopup) {
			increaseBonusClicked = true;
		}
		GameObject moreGamesButton = GameObject.FindGameObjectWithTag("MoreGamesButton");
		if(moreGamesButton != null)
		{
			moreGamesButton.SendMessage("OnClick");
		}
	}
	
	void OnInstalledAppsResponded()
	{
		OpportuneRefresh();
	}
	
    public void ReturnToLobby()
    {
        // Clears the flag set by GoIncreaseBonus, so ShowNetworkBonus runs once per such click.
        if (increaseBonusClicked == true)
        {
            ShowNetworkBonus();
            increaseBonusClicked = false;
        }
    }
	bool increaseBonusClicked = false;
}
