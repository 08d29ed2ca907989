/*
 * A full-screen debug panel drawn with Unity's immediate-mode GUI that shows live diagnostics and
 * lets a tester change player state, game progress, ads and purchase status. OnGUI rebuilds
 * everything every frame: a header row with a close button, then a left scroll column of action
 * buttons and a right scroll column of read-outs. Most player edits post "UpdatePlayerStats" and
 * call SaveState so other views refresh and the change persists. Closing goes through CloseWindow
 * or the "X" button, which send OnDoubleClick up the hierarchy to whatever toggles this panel.
 */
using System;
using UnityEngine;
using System.Globalization;

public class DebugGame : MonoBehaviour
{
	/// <summary>
	/// These hold each scroll view's offset between frames, because GUILayout.BeginScrollView
	/// returns the updated offset and it must be fed back next frame.
	/// </summary>
	public Vector2 scrollPosition;
	public Vector2 scrollPosition2;
	public Vector2 scrollPosition3;
	
	/// <summary>
	/// Recomputed at the start of every OnGUI, so the panel follows resolution and orientation
	/// changes.
	/// </summary>
	private Vector2 windowSize = new Vector2(Screen.width,Screen.height);
	private Localization localization = null;

	/// <summary>
	/// Refreshed each frame from the "standard" location progress, and kept unchanged when that
	/// lookup returns null; it is only used in the skip button's label.
	/// </summary>
	private string currentLocation = string.Empty;

	public int creditsAddAmount = 1;

	/// <summary>
	/// Prices cycled by the limited-time package button; the index advances after each use and
	/// wraps to 0 after the fifth entry.
	/// </summary>
	private float[] LTPPriceBorders = {6.98f, 14.98f, 39.98f, 89.98f, 199.98f};
	private int LTPPriceBorderIndex = 0;

	public GameObject betChoice;
	public GameObject[] togglables;
	
	public GUISkin guiSkin;

	private float LTPPriceBorder
	{
		get
		{
			return LTPPriceBorders[LTPPriceBorderIndex];
		}
	}
	
	/// <summary>
	/// Written every frame by the toggles in the right column; public static so other code can read
	/// them without a reference to this component.
	/// </summary>
	public static bool hackInviter = false;
	public static bool hackRater = false;
	public static bool hackPlusOne = false;
	
	public static string LastReelResults = string.Empty;
	
	public string longString = "This is a long-ish string";
	
	public void Start()
	{
		// Looked up once here and read every frame for the language read-out.
		localization = FindObjectOfType(typeof(Localization)) as Localization;
	}
	
	public void OnGUI()
	{
		windowSize = new Vector2(Screen.width, Screen.height);
		
		// The skin is shared, so these settings are reapplied each frame before any control is
		// drawn.
		guiSkin.button.fontSize = 25;         
		guiSkin.label.fontSize = 25;

		LocationProgress standardLocationProgress = PlayerProgress.getLocationProgress("standard");
		if (standardLocationProgress != null)
		{
			currentLocation = standardLocationProgress.getCurrentLocationName();
		}
		
		// Matches horizontal scrollbar thickness to the vertical scrollbar's width so both bars
		// look alike.
		guiSkin.horizontalScrollbar.fixedHeight = guiSkin.verticalScrollbar.fixedWidth;
		guiSkin.horizontalScrollbarThumb.fixedHeight  = guiSkin.verticalScrollbarThumb.fixedWidth;
		GUI.skin = guiSkin;

		GUILayout.BeginArea(new Rect(0, 0, windowSize.x, windowSize.y));

		GUILayout.BeginHorizontal(GUILayout.Width(windowSize.x / 3f));

        if (GUILayout.Button("X", GUILayout.Width (88), GUILayout.Height(88)))
        {
            SendMessageUpwards("OnDoubleClick");
        }
		GUILayout.Box("Solitaire", GUILayout.Width (windowSize.x / 3f), GUILayout.Height (33));
		GUILayout.EndHorizontal();
		
		// left column
		GUILayout.BeginHorizontal();
		// Each column is width/2.1 so two fit side by side with a small margin, for example 914 px
		// each on a 1920 px screen, leaving 92 px.
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(windowSize.x / 2.1f), GUILayout.Height(windowSize.y - 104));
		
		GUILayout.Label("__ Player Stats _____");
		
		
		GUILayout.BeginHorizontal();
		// Adds double the balance-plus-step, so with 1,000 credits and a step of 1 it adds 2,002
		// for a total of 3,002; the label uses the same expression, so it always shows the exact
		// amount a click adds.
		if (GUILayout.Button("+" + ((App.Player.credits + creditsAddAmount) * 2).ToString("#,##0") + " Credits", GUILayout.Height(88)))
		{
			App.Player.AddCredits((App.Player.credits + creditsAddAmount) * 2);
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
			App.Player.SaveState();
		}
		
		if (GUILayout.Button("-" + 500 + " Credits", GUILayout.Height(88)))
		{
			App.Player.AddCredits(-500);
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
			App.Player.SaveState();
		}
		
		if (GUILayout.Button("Out of Credits", GUILayout.Height(88)))
		{
			// Passes the negated current balance, so AddCredits receives exactly the amount that
			// brings the balance down by everything held.
			App.Player.AddCredits(-App.Player.credits);
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
			App.Player.SaveState();
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Reset Player", GUILayout.Height(88)))
		{
			// Reuses an existing confirm popup anywhere in the scene, or adds one to this object,
			// so repeated clicks do not create duplicates.
			DebugConfirmPopup popup = FindObjectOfType(typeof(DebugConfirmPopup)) as DebugConfirmPopup;
			if (popup == null)
			{
				popup = gameObject.AddComponent<DebugConfirmPopup>();
			}
			if (popup != null)
			{
				popup.active = true;
			}
		}

		if (GUILayout.Button("FORCE NOTIFICATIONS", GUILayout.Height (88)))
		{
			ScheduleNotificationManager.QueueAllNotifications();
		}

		if (GUILayout.Button("Reset Collect Bonus", GUILayout.Height(88)))
		{
			// Today at midnight minus four hours is 20:00 on the previous day, which backdates the
			// last daily collection.
			App.Player.last_daily_credits = System.DateTime.Today.AddHours(-4);
			CloseWindow();
		}
		
		if (GUILayout.Button("Reset More Games Bonus", GUILayout.Height(88)))
		{
			Debug.LogWarning("CS: RESET MORE GAMES");
			App.Player.Properties.ResetLastMoreGames();
		}
		
		if (GUILayout.Button("Reset Free Store Package", GUILayout.Height(88)))
		{
			PlayerPrefs.SetInt("player_got_free_item", 0);
			App.Player.TotalPurchase=0f;
			StoreViewUI.GetInstance ().RefreshTabs();
		}

		if (GUILayout.Button("Add Level", GUILayout.Height(88)))
		{
			App.Player.level++;
			App.Player.SaveState();
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		}
		
		if (GUILayout.Button("Remove Level", GUILayout.Height(88)))
		{
			App.Player.level--;
			App.Player.SaveState();
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		}
		
		if (GUILayout.Button("Add XP", GUILayout.Height(88)))
		{
			// Adds one tenth of Economy.xpNeeded, converted to decimal to match the experience
			// field.
			App.Player.experience += (decimal)Economy.xpNeeded * 0.1m;
			App.Player.SaveState();
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
		}
		
		if (GUILayout.Button((Solitaire.HackedConsolation ? "Unhack" : "Hack") + " Consolation Award", GUILayout.Height(88)))
		{
			Solitaire.HackConsolationAward();
		}
		GUILayout.EndHorizontal();
		
		
		GUILayout.Label("__ Game Specific _____");
		GUILayout.BeginHorizontal();
		// These buttons are drawn only while a Solitaire instance exists, since each one uses it.
		if (Solitaire.Instance)
		{
			if (GUILayout.Button("Add Powerups", GUILayout.Height(88)))
			{
				Solitaire.AddPowerups(5);
				CloseWindow();
			}
			
			if (GUILayout.Button("Enable Force Win", GUILayout.Height(88)))
			{
				Solitaire.Instance.allowForceWin();
				CloseWindow();
			}
			
			if (GUILayout.Button("Open Post Cards", GUILayout.Height(88)))
			{
				// Post Cards
				AbstractWindowsManager.Instance.AddToQueue(Solitaire.Instance.playerProgressWindow.gameObject);
				CloseWindow();
			}
		}

		if (GUILayout.Button("Add 100 Free Cards", GUILayout.Height(88)))
		{
			App.Player.Properties.freeCards += 100;
			App.Player.Properties.Save();
		}

		if (GUILayout.Button("Reset Post Cards ", GUILayout.Height(88)))
		{
			PlayerProgress.resetData();
		}

		if (GUILayout.Button("Almost Complete Current Post Card", GUILayout.Height(88)))
		{
			LocationProgress locationProgress = PlayerProgress.getLocationProgress("standard");
			if (locationProgress != null)
				locationProgress.setForLevelUp();
			CloseWindow();
		}
		
		if (GUILayout.Button("Skip Current Post Card: " + currentLocation, GUILayout.Height(88)))
		{
			LocationProgress standardLocationProgress1 = PlayerProgress.getLocationProgress("standard");
			if (standardLocationProgress1 != null)
				standardLocationProgress1.skipCurrentCard();
		}
		GUILayout.EndHorizontal();
		
		
		GUILayout.Label("__ Cheats _______");
		GUILayout.BeginHorizontal();
		ScratchCardHandler.toggleIter = GUILayout.Toggle(ScratchCardHandler.toggleIter, "Toggle Scratcher Iteration", GUILayout.Height(88));
		// The label shows the price the next click will use; after opening the package the index
		// moves on, so 199.98 is followed by 6.98.
		if (GUILayout.Button("Show LTPackage: (" + LTPPriceBorders[LTPPriceBorderIndex] + ")", GUILayout.Height(88)))
		{
			LimitedTimePackage limitedTimePackage = ConnectionlessPopupManager.EnableWindow<LimitedTimePackage>();
			limitedTimePackage.setup(LTPPriceBorders[LTPPriceBorderIndex]);
			
			LTPPriceBorderIndex++;
			if (LTPPriceBorderIndex >= LTPPriceBorders.Length)
			{
				LTPPriceBorderIndex = 0;
			}
		}
		
		// The button call comes first so it is drawn every frame; the click only has an effect
		// when a Solitaire instance exists.
		if (GUILayout.Button("Show Incentive Ad", GUILayout.Height(88)) && Solitaire.Instance)
		{
			AdsWrapper.ForceAdsToShow();
			Solitaire.Instance.ShowIncentiveAd();
		}
		
		if (GUILayout.Button("Make Purchaser", GUILayout.Height(88)))
		{
			App.Player.TotalPurchase=90f;
			App.Player.SaveState();
		}
		if (GUILayout.Button("Reset Purchaser", GUILayout.Height(88)))
		{
			App.Player.TotalPurchase=0f;
			App.Player.MaxItemPurchased=" ";
			App.Player.VipPonts=0;
			App.Player.no_ads=0;
			App.Player.SaveState();
		}
		if (GUILayout.Button("Grant Friday VIP", GUILayout.Height(88)))
		{
			VipRecognitionFriday vipRecognitionFriday = FindObjectOfType<VipRecognitionFriday>();
			if (vipRecognitionFriday != null)
			{
				vipRecognitionFriday.DebugHackShowFridayAward();
			}
		}
		
		// Label and action read the same AdsWrapper flag, so each click switches between forcing
		// and restoring; the two buttons below follow the same pattern for single networks.
		if (GUILayout.Button(AdsWrapper.AdsHacked() ? "Restore ads logic" : "Force ads to show", GUILayout.Height(88)))
		{
			if (AdsWrapper.AdsHacked())
			{
				AdsWrapper.RestoreAdsLogic();
			}
			else
			{
				AdsWrapper.ForceAdsToShow();
			}
		}
		
		if (GUILayout.Button(AdsWrapper.ChartboostForced() ? "Restore Chartboost logic" : "Force Chartboost ads", GUILayout.Height(88)))
		{
			if (AdsWrapper.ChartboostForced())
			{
				AdsWrapper.RestoreChartboostLogic();
			}
			else
			{
				AdsWrapper.ForceChartboostOnly();
			}
		}

		if (GUILayout.Button(AdsWrapper.ApplovinForced() ? "Restore Applovin logic" : "Force Applovin ads", GUILayout.Height(88)))
		{
			if (AdsWrapper.ApplovinForced())
			{
				AdsWrapper.RestoreApplovinLogic();
			}
			else
			{
				AdsWrapper.ForceApplovinOnly();
			}
		}

		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();

		// Queried every frame only to build the button label.
		string versionCode = DeviceIdPlugin.GetClientVersion();
		if (GUILayout.Button("Reset VersionCode to " + versionCode, GUILayout.Height(88)))
		{
			UpdatePrompt.DebugResetPlayerStatsVersion();
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Box("Frames Per Second : ");
		if (GUILayout.Button("Show", GUILayout.Height(88)))
		{
			// SendMessage reaches only the immediate parent, which must exist; the trigger box
			// component handles ShowFPS and HideFPS.
			transform.parent.SendMessage("ShowFPS");
		}
		if (GUILayout.Button("Hide", GUILayout.Height(88)))
		{
			transform.parent.SendMessage("HideFPS");
		}
		GUILayout.EndHorizontal();
		
		//togglables
		GUILayout.Label("Toggle:");
		
		// One button per togglable object; its label shows the current active state and a click
		// flips it.
		for (int i = 0; i < togglables.Length; i++)
		{
			if (togglables[i].activeSelf)
			{
				if (GUILayout.Button(togglables[i].name + ": on", GUILayout.Height(88)))
				{
					NGUITools.SetActive(togglables[i], false);
				}
			}
			else
			{
				if (GUILayout.Button(togglables[i].name + ": off", GUILayout.Height(88)))
				{
					NGUITools.SetActive(togglables[i], true);
				}
			}
		}
		
		GUILayout.EndScrollView();
		
		
		// right column
		scrollPosition2 = GUILayout.BeginScrollView(scrollPosition2, GUILayout.Width(windowSize.x / 2.1f), GUILayout.Height(windowSize.y - 64));
		GUILayout.Label("_________________");
		
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Debug Backend (" + SolitaireApp.GameName + "App)", GUILayout.Height(48)))
		{
			DebugBackend debugBackend = FindObjectOfType(typeof(DebugBackend)) as DebugBackend;
			if (debugBackend == null)
			{
				debugBackend = gameObject.AddComponent<DebugBackend>();
			}
			if (debugBackend != null)
			{
				debugBackend.activate = true;
			}
		}
		
		if (GUILayout.Button("Debug Events", GUILayout.Height(48)))
		{
			AuditTracker auditTracker = (AuditTracker)FindObjectOfType(typeof(AuditTracker));		
			if (auditTracker == null)
			{
				GameObject testBackendManager = new GameObject();
				testBackendManager.AddComponent<AuditTracker>();
				auditTracker = testBackendManager.GetComponent<AuditTracker>();
			}
			if (auditTracker != null)
			{
				auditTracker.activate = true;
			}
			CloseWindow();
		}
		GUILayout.EndHorizontal();		
		
		
		GUILayout.Label("_________________");

		GUILayout.Box(
			"Player..credits: " + App.Player.credits.ToString() 
			+ "\nPlayer..exp: " + App.Player.experience.ToString()
			+ "\nPlayer is purchaser: " + AdsWrapper.IsPurchaser()
			+ "\n'Video rewards count: " + AdsWrapper.videoRewardsCount
			+ "\nAds Wrapper  is init: " + AdsWrapper.initialized
			);
		
		// Left alignment suits the multi-line hack explanations and is set back to centered
		// afterwards, because the shared skin would otherwise keep it for every later box,
		// including those in the next frame.
		guiSkin.box.alignment = TextAnchor.UpperLeft;
		
		hackInviter = GUILayout.Toggle(hackInviter, "HACK INVITER");
		GUILayout.Box(RatingsFlow.GetInviterPromptDebugExplanation());
		
		hackRater = GUILayout.Toggle(hackRater, "HACK RATER");
		GUILayout.Box(RatingsFlow.GetRatePromptDebugExplanation());
		
		hackPlusOne = GUILayout.Toggle(hackPlusOne, "HACK PLUS ONE");
		GUILayout.Box(RatingsFlow.GetPlusOnePromptDebugExplanation());
		
		guiSkin.box.alignment = TextAnchor.UpperCenter;
		
		GUILayout.Box(
			"Active windows: " + AbstractWindowsManager.Instance.DebugGetActiveWindowsCount() +
			"\nQueued Windows: " + AbstractWindowsManager.Instance.DebugGetQueuedWindowsCount() +
			"\n" + AbstractWindowsManager.Instance.DebugGetCurrentWindowName() +
			"\n" + AbstractWindowsManager.Instance.DebugGetQueuedWindowsList() +
			"\n"
			);
		GUILayout.Box(
			"####### ADS INFO ####### \n AdsWrapper.initialized: "  + AdsWrapper.initialized +
			"\n AdsWrapper.gamesPlayed (non-cleared boards but non-zero-win boards): "  + AdsWrapper.gamesPlayed +
			"\n AdsWrapper.gamesToShowInterstitials: "           + AdsWrapper.GamesToShowInterstitials +
			"\n AdsWrapper.InterstitialAdsEnabled(): "           + AdsWrapper.InterstitialAdsEnabled() +
			" ... \n ~~~~~ AdsWrapper.IsPurchaser(): "           + AdsWrapper.IsPurchaser() +
			"\n ~~~~~ Purchased Remove Ads: "                    + (PlayerPrefs.GetInt("player_no_ads", 3) > 1) +
			"\n"													
			);
		GUILayout.Box(
			"%%%%%%% VIDEOS INFO %%%%%%% \n AdsWrapper.videoRewardsAvailable(): "  + AdsWrapper.VideoRewardsAvailable() +
			" ... \n ***** Application.isEditor: "           								+ Application.isEditor +
			"\n ***** AdsWrapper.IsPurchaser(): "           									+ AdsWrapper.IsPurchaser() +
			"\n ***** AdsWrapper.videoRewardsCount: "                     					+ AdsWrapper.videoRewardsCount +
			"\n SponsorPayPlugin.OffersAvailable: "				 									 + SponsorPayPlugin.OffersAvailable
			);
		
		
		if (GUILayout.Button("Quality: " + QualitySettings.names[QualitySettings.GetQualityLevel()]))
		{
			// Steps to the next quality level and wraps to the first, so with six levels, level 5
			// goes to 0.
			int nextQuality = QualitySettings.GetQualityLevel() + 1;
			if (nextQuality > QualitySettings.names.Length - 1)
			{
				nextQuality = 0;
			}
			QualitySettings.SetQualityLevel(nextQuality);
		}
		
		GUILayout.Box("GC.GetTotalMemory(): " + GC.GetTotalMemory(false).ToString("#,###"));
		
		GUILayout.Box(
			"System Language : " + Application.systemLanguage +
			"\n System CultureInfo : " + CultureInfo.CurrentCulture.Name + " / " + CultureInfo.CurrentCulture.Parent.Name +
			"\n System CurrentUICulture : " + CultureInfo.CurrentUICulture.Name + 
			"\n PlayerPrefs i18n: " + PlayerPrefs.GetString("i18n") +
			"\n Localization: " + localization.currentLanguage +
			"\n   " +
			"\n" );
		
		// FindObjectsOfTypeAll also returns inactive fonts and loaded font assets, not only fonts
		// used in the open scene; the list is rebuilt every frame.
		UnityEngine.Object[] fonts = Resources.FindObjectsOfTypeAll(typeof(UIFont));
		string fontsStr = "UIFonts (" + fonts.Length + ")\n";
		foreach (UIFont font in fonts)
		{
			fontsStr += font.name + " " + (font.isDynamic ? "(*DYNAMIC)" : string.Empty) + "\n";
		}
		GUILayout.Box("UIFonts:\n " + fontsStr);
		
		GUILayout.EndScrollView();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// With a DebugGameTriggerBox on this object or an ancestor, this toggles the panel's
	/// visibility, which hides it while it is on screen.
	/// </summary>
	public void CloseWindow()
	{
		SendMessageUpwards("OnDoubleClick");
	}
}
