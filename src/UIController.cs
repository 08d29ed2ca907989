/*
 * Drives the main HUD: level label, animated experience bar, the periodic bonus button with its
 * countdown, bet labels and tips, and welcome and unlock popups. Update does nothing until
 * OnDataReady copies the last collect time and sets initialized. From then on it refreshes the
 * countdown every 20 frames until the wait has passed and the state switches to COLLECT.
 * CollectBonus pays credits and random powerups, queues the receipt, stamps the collect time,
 * saves and returns to TIMER. The stats and server-data notifications re-run UpdateUI.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using pririto.plugins;

public class UIController : MonoBehaviour {
	static private UIController _Instance;
	
	/// <summary>
	/// Finds the scene instance on first access and caches it.
	/// </summary>
	public static UIController Instance {
		get {
			if(null == _Instance) {
				_Instance = FindObjectOfType(typeof(UIController)) as UIController;
			}
			return _Instance;
		}
	}
	
	public UILabel levelLabel;
	public UILabel experienceLabel;
	public UISlider experienceSlider;
	public Solitaire gameController;
	public UILabel collectBonusLabel;
	public UILabel collectBonusLabelBottom;
	public GameObject collectBonusButton;
	public GameObject collectBonusWindow;
	public CountUpLabel collectAmount;
	
	public enum CollectStates{
		TIMER,
		COLLECT
	};
	
	public CollectStates currentState;
	
	private int currentLevel = 1;
	private bool hasLeveled = false;
	
	private DateTime lastCollected;
	
	/// <summary>
	/// Starts just below zero so the bar's loop runs at least once even with 0 experience, painting
	/// the initial state. ShowLevelUpWindow resets it to this value so the bar refills from empty.
	/// </summary>
	private float displayExp = -0.01f;
	
	private float updateExpSpeed = 2f;
	
	private float sliderCurrentExp = 0f;
	private float sliderOldTarget = 0;
	private float sliderNewTarget = 0;
	
	private int frameSkipper = 20;
	
	/// <summary>
	/// Initial value only; UpdateTimer overwrites it with LoginBonus.BonusRefresh on every call.
	/// </summary>
	float periodicSeconds = Economy.periodicIntervalSeconds;
	
	/// <summary>
	/// The bets.
	/// </summary>
	int[] bets;
	
	public UILabel[] betMainLabel;
	public GameObject betTip;
	public GameObject betEachCard;
	public GameObject betHigher;
	
	// Use this for initialization
	
	void Awake(){
		NotificationCenter.DefaultCenter.AddObserver(this, SolitaireApp.EVENT_ON_DATA_LOADED);
		NotificationCenter.DefaultCenter.AddObserver(this, "UpdatePlayerStats");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnServerDataReceived");
	}
	
	void OnServerDataReceived() {
		UpdatePlayerStats();
	}
	
	public void OnDataReady() {
		
		// UpdateTimer counts from this cached copy, so CollectBonus refreshes it after stamping a
		// new time.
		lastCollected = App.Player.last_daily_credits;
		
		collectBonusLabel.text = Localization.Localize("...");
		collectBonusLabelBottom.text = Localization.Localize("...");
		
		//initialize current state
		currentState = CollectStates.TIMER;
		
		UpdateTimer();
		
		initialized = true;
	}
	
	// Update is called once per frame
	bool initialized = false;
	private int currentFrame = 0;
	
	public GameObject[] bonusShineObject;
	public GameObject[] bonusGlow;
	
	void Update () {
		if(!initialized) {
			return;
		}
		
		currentFrame++;
		
		// currentFrame is reset only in the TIMER branch. In COLLECT it keeps growing, and the
		// check still passes every 20 frames but does nothing.
		if(currentFrame % frameSkipper == 0) //every 20 frames
		{
			if(currentState == CollectStates.TIMER) 
			{
				UpdateTimer();
				currentFrame = 0;
			}
		}
	}
	
	public UIButton collectButton;
	
	void UpdateTimer() {
		periodicSeconds = LoginBonus.BonusRefresh;
		TimeSpan ts = DateTime.UtcNow - lastCollected;
		double secondsSinceLastCollect = ts.TotalSeconds;
		
		// A positive diff means the full period has passed. E.g. with a period of 3600 s and 3700
		// s since the last collect, diff is 100 and the state becomes COLLECT, after which Update
		// stops calling this method.
		double diff = secondsSinceLastCollect - periodicSeconds;	 
		if( diff > 0 ) {
			
			currentState = CollectStates.COLLECT;
	
			collectBonusLabel.text = Localization.Localize("BONUS");
			collectBonusLabelBottom.text = Localization.Localize("BONUS");
			
			collectButton.isEnabled = true;
			
			SetActiveGroup( bonusShineObject, true );
			SetActiveGroup( bonusGlow, true );
			
			
		} else {	
			
			DateTime nexPeriodicCollect = lastCollected.AddSeconds(periodicSeconds);
			TimeSpan nextTime = nexPeriodicCollect - DateTime.UtcNow;
			// E.g. 1 h 5 min 9 s left shows "1:05:09". Hours are not padded, and TimeSpan.Hours
			// drops whole days.
			collectBonusLabel.text = nextTime.Hours + ":" + nextTime.Minutes.ToString("00") + ":" + nextTime.Seconds.ToString("00");
			collectBonusLabelBottom.text = nextTime.Hours + ":" + nextTime.Minutes.ToString("00") + ":" + nextTime.Seconds.ToString("00");

			SetActiveGroup( bonusShineObject, false );
			SetActiveGroup( bonusGlow, false );
		}
	}
	
	/// <summary>
	/// Sets the active group.
	/// </summary>
	/// <param name='gameObjects'>
	/// Game objects.
	/// </param>
	/// <param name='isActive'>
	/// Is active.
	/// </param>
	public void SetActiveGroup( GameObject[] gameObjects, bool isActive ) {
		for( int i = 0; i < gameObjects.Length; i++ ) {
			NGUITools.SetActive( gameObjects[i], isActive );
		}
	}
	
	
	public float ExperiencePercent() {
		// Clamped at 0 so the -0.01 start value never shows as negative; e.g. displayExp 250 with
		// xpNeeded 1000 gives 0.25.
		return Mathf.Max( displayExp / Economy.xpNeeded, 0f );
	}
	
	public IEnumerator updateExperienceBar() {
		
		// The speed equals the remaining gap per second, at least 1, so the bar closes a gap of 1
		// or more in about one second whatever its size.
		updateExpSpeed = Mathf.Max( Mathf.Abs((float)App.Player.experience - displayExp), 1f);
		
		// The bar only counts upward. If experience is below displayExp, the loop does not run and
		// the bar keeps its old value.
		while((decimal)displayExp < App.Player.experience) {
			
			displayExp = Mathf.MoveTowards(displayExp, (float)App.Player.experience, Time.deltaTime * updateExpSpeed);
			
			float percentage = ExperiencePercent();
			
			// The text is capped at 100%, e.g. 0.2534 shows "25.34%".
			experienceLabel.text = string.Format("{0:F2}%",Mathf.Min( percentage * 100 , 100));			
			
			if(App.Player.experience > 0)
			{
				// A floor of 1% keeps a sliver visible once any experience exists.
				experienceSlider.sliderValue = Mathf.Max(percentage, 0.01f);
			}
			else {
				experienceSlider.sliderValue = 0;
			}
			
			yield return null;
		}
	}
	
	
	
	public void ShowLevelUpWindow(int awardedCredits, int newLevel) {
		
		displayExp = -0.01f;
		
		LevelUpWindow win = ConnectionlessPopupManager.GetWindow<LevelUpWindow>();
			
		// Uses the three-argument Setup with 3 powerups.
		win.Setup (awardedCredits, newLevel, 3);
		ConnectionlessPopupManager.EnableWindow<LevelUpWindow>((int)PopupPriority.LEVEL_UP, true);
	}
	
	public void CollectBonus() {
		
		if(currentState != CollectStates.COLLECT)
			return;
		
		
		Debug.Log ("GB: Collected bonus!");
		
		// The state flips first, so a repeated call returns at the guard until the timer is ready
		// again.
		currentState = CollectStates.TIMER;
		
		// Cash and powerup counts come straight from the economy values and are doubled while the
		// double-bonus special is active, e.g. 500 credits and 2 powerups become 1000 and 4.
		int cash_amount = Economy.periodicCreditBonus;
		int powerup_amount = Economy.periodicPowerupBonus;
		
		if(SpecialsManager.IsActive(SpecialsManager.double_bonus_collect))
		{
			cash_amount *= 2;
			powerup_amount *= 2;
		}
		
		App.Player.AddCredits(cash_amount);
		
		for(int i = 0; i< powerup_amount; i ++) {
			// Each granted powerup is tallied on its receipt display, so every id
			// gainRandomPowerup can return needs a display in the receipt window.
			string id = App.Player.Properties.gainRandomPowerup();				
			powerupsReceiptWindow.GetPowerupDisplayFromID(id).AddToReceipt();			
		}
		// The window is queued after tallying, since its OnEnable paints the counts.
		AbstractWindowsManager.Instance.AddToQueue(powerupsReceiptWindow.gameObject);
		
		
		if(AdsWrapper.VideoRewardsAvailable() && FeatureLocker.IsFeatureUnlocked("WATCH VIDEOS"))
		{
			ConnectionlessPopupManager.EnableWindow<WatchVideosPopupStandalone>(128, true);
		}
		
		AchievementsManager.UnlockAchievement(AchievementsManager.SOLITAIRE_COLLECT_DAILY_BONUS);
		
		App.Tracker.track(
			Events.PERIODIC_CREDITS,
			new Dictionary<string, object>() {
				{"Amount", cash_amount.ToString()}
			}
		, false);
		
		// Stamped in UTC and cached in lastCollected so UpdateTimer counts from this collect.
		App.Player.last_daily_credits = System.DateTime.UtcNow;
		App.Player.SaveState();
		
		lastCollected = App.Player.last_daily_credits;
		
		setLocaNotificationsForBonusCollect();
		
		UpdateTimer();
		UpdateUI();
		
		collectBonusWindow.SetActive(false);
		
		ClubManager.contribute(
			ClubManager.ClubPointsEarned_CollectBonus,
			ContributionCondition.BONUS_COLLECT,
			true,
			true,
			145,
			1
		);
		
		App.Player.bonuses_collected++;
	}
	
	void setLocaNotificationsForBonusCollect(){
		Debug.Log ("GB: setLocaNotificationsForBonusCollect...");
			
		// Pending bonus reminders are cleared, then one is scheduled at the refresh time and one
		// at the reminder interval, both measured from UTC now.
		LocalNotificationsPlugin.KillNotification(NotificationType.BONUS_CREDITS);
		LocalNotificationsPlugin.PostNotification(NotificationType.BONUS_CREDITS, System.DateTime.UtcNow.AddSeconds(LoginBonus.BonusRefresh + 5), null, null); // adding 5 extra secs to avoid Time sync related error
		LocalNotificationsPlugin.PostNotification(NotificationType.BONUS_CREDITS, System.DateTime.UtcNow.AddSeconds(Economy.reminderIntervalSeconds + 5), null, null);
		
		
	}
	/// <summary>
	/// When the bonus is ready this opens the collect window; otherwise the same button opens the
	/// credits store.
	/// </summary>
	void OnCollectClicked() {
		if(currentState == CollectStates.COLLECT) {
			Debug.Log("call1");
			showCollectWindow();
		} else {
			StoreController.GetInstance().ShowBuyWindow(Consumable.credits, "none");
		}
		
	}
	
	
	
	/// <summary>
	/// Makes the bonus ready without changing the stored collect time. Update no longer calls
	/// UpdateTimer in COLLECT, so the state holds until a collect.
	/// </summary>
	void resetBonusCollect() {
		
		Debug.LogError("On reset");
		
		SetActiveGroup( bonusShineObject, true );
		SetActiveGroup( bonusGlow, true );
		
		collectButton.isEnabled = true;
		
		currentState = CollectStates.COLLECT;
		
		App.Player.SaveState();
		
		UpdateUI();
	}
	
	void showCollectWindow() {
		// The count-up target is set before the window is activated, so it animates toward this
		// amount.
		collectAmount.targetValue = Economy.getPeriodicCreditsBonus();
		NGUITools.SetActive(collectBonusWindow, true);
	}
	
	public void UpdateUI() {
		// Each call starts a new experience-bar coroutine.
		StartCoroutine(updateExperienceBar());
		levelLabel.text = App.Player.level.ToString();
	}
	
	void UpdatePlayerStats() {
		UpdateUI();
	}
	
	public GameObject welcomePopupVegas;
	public GameObject welcomePopupClassic;
	
	public bool showWelcome () {
		// Shows the welcome popup only on the first entry into the current mode: SOLO checks
		// HasEnteredVegas and CLASSIC checks HasEnteredClassic. Any other game type returns false.
		// The flag is saved at once, so the popup appears once.
		if((!App.Player.Properties.HasEnteredVegas && Solitaire.gameType == Solitaire.GameType.SOLO) || (!App.Player.Properties.HasEnteredClassic && Solitaire.gameType == Solitaire.GameType.CLASSIC)) {
			
			Solitaire.Instance.BetButton.gameObject.SetActive(false);
			Solitaire.Instance.personalBestScoresPlate.SetActive(false);
			
			if(Solitaire.gameType == Solitaire.GameType.SOLO)
			{
				NGUITools.SetActive(welcomePopupVegas, true);
				App.Player.Properties.HasEnteredVegas = true;
				App.Player.Properties.Save();
			}
			else
			{
				NGUITools.SetActive(welcomePopupClassic, true);
				App.Player.Properties.HasEnteredClassic = true;
				App.Player.Properties.Save();
			}
			
			return true;
		}
		return false;

	}
	
	public void showVegasWelome() {
		NGUITools.SetActive(welcomePopupVegas, true);
	}
	
	
	public void ShowBetTip() {
		StartCoroutine(DoTip(betTip));
		App.Tracker.track(
			Events.BET_TIP_1,
			new Dictionary<string, object>()
			{ 
				{
					"BetTipOneShown", null
				}
			}
			, false);
	}
	
	IEnumerator DoTip(GameObject go) {
		// Hides the tip once its first child's fade ends (delay plus duration), so the tip needs a
		// child with a TweenAlpha.
		TweenAlpha TA = go.transform.GetChild(0).GetComponent<TweenAlpha>();
		go.SetActive(true);
		yield return new WaitForSeconds(TA.duration+TA.delay);
		go.SetActive(false);
	}
	
	public void SetBetMainLabel(decimal amount){
		for(int i=0; i<betMainLabel.Length; i++){
			// E.g. 1234567 shows "1,234,567" and 0 shows "0".
			betMainLabel[i].text = amount.ToString("###,##0");
		}
	}
	
	public UILabel betDetailsLabel;
	
	public void SetBetDetails(decimal amount){
		betDetailsLabel.text = amount.ToString("###,##0");
	}
	
	public Betting[] betInfos = new Betting[7];
	public void ShowBetInfo(){
		int count = 0;
		// Counts unlocked bet levels. With 3 unlocked against the stored default of 2, the "bet
		// higher" tip shows and 3 is stored. On the next call 3 is not greater than 3, so the
		// per-card tip shows instead.
		for(int i=0; i<betInfos.Length; i++){
			if(!betInfos[i].isLocked){
				count++;
			}
		}

		if( count > PlayerPrefs.GetInt("num_bet", 2)){
			betEachCard.SetActive(false);
			betHigher.SetActive(true);
			PlayerPrefs.SetInt("num_bet", count);
		}else{
			betEachCard.SetActive(true);
			betHigher.SetActive(false);
		}
				
	}
	
	
	public PowerupsReceipt powerupsReceiptWindow;
	
	
	// show new powerup
	public void showNewPowerup() {
		// -1 means no pending unlock. The index is passed before the window is enabled so its
		// OnEnable sees it.
		if(PlayerPrefs.GetInt("new_powerup_unlock", -1)> -1) {
			ConnectionlessPopupManager.GetWindow<PowerupNewUnlock>().showWindow(PlayerPrefs.GetInt("new_powerup_unlock"));
			ConnectionlessPopupManager.EnableWindow<PowerupNewUnlock>((int)PopupPriority.VIRTUAL_GOOD_POPUPS_SLOT, true);
		}
	}
	
	public UISprite playerAvatarDuels;
	public UIAtlas avatarAtlas;
	public void showPlayerAvatar() {
		// The avatar id is used directly as an index into the atlas's sprite list.
		playerAvatarDuels.spriteName = avatarAtlas.spriteList[App.Player.Properties.profile_avatar_id].name;
	}
}
