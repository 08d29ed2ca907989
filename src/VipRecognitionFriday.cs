/*
 * Schedules and grants a weekly VIP gift worth the credits of the credit package priced nearest to
 * 4.5. The next gift is stored in PlayerPrefs as a JSON record holding a target date, an amount
 * and a user type. FridayGiftLogic reads that record and grants the gift when its date is today,
 * or when it was missed since the last collection and the player still qualifies. It then writes a
 * fresh record. Checks run at start, on data-ready, bonus-collected and purchase events, on
 * resume, and every updateIntervalSeconds.
 */
using UnityEngine;
using MiniJSON;
using System.Collections.Generic;
using System;

/// <summary>
/// Gives players a special award every Friday
/// </summary>
public class VipRecognitionFriday : MonoBehaviour
{
	
	[SerializeField] private float updateIntervalSeconds=30f;

	/// <summary>
	/// Starting at -600 lets the first periodic check run as soon as the 5-second warmup ends.
	/// </summary>
	private float LastCheckTime = -600f;

	private bool simulateForceShow=false;
	/// <summary>
	/// Set by DoAsync and cleared by the Initialize call it makes; while it is set, OnDataReady and
	/// Update do nothing.
	/// </summary>
	private bool isAsyncing = false;
	
	#region Public: Properties
	
	/// <summary>
	/// Gets the 5 dollar package
	/// </summary>
	/// <value>The five dollar package.</value>
	private PurchaseModel FiveDollarPackage 
	{
		get 
		{
			// Requests one credits package nearest to a price of 4.5 and takes the first result.
			return StoreController.GetNearestPackagesToPrice(Consumable.credits, 4.5f,
				1)[0];
		}
	}
	
	/// <summary>
	/// Gets the amount of credits in the 5 dollar package
	/// </summary>
	/// <value>The five dollar credits.</value>
	private int FiveDollarCredits
	{
		get
		{
			// Caps the credits at int.MaxValue so the cast to int cannot wrap.
			return (int) Math.Min(FiveDollarPackage.Credits, int.MaxValue);
		}
	}
	
	/// <summary>
	/// Returns true if the player is a paying customer at some point
	/// </summary>
	/// <value><c>true</c> if player is purchaser; otherwise, <c>false</c>.</value>
	private bool PlayerIsPurchaser
	{
		get
		{
			return AdsWrapper.IsPurchaser();
		}
	}
	/// <summary>
	/// Returns true if today is friday and between the hours of 7 AM and 5 PM
	/// </summary>
	public static bool IsFridayMorning 
	{
		get
		{
			// Uses local time, with hours 7 through 17 inclusive, so 17:59 still counts.
			return System.DateTime.Now.DayOfWeek == System.DayOfWeek.Friday 
				&& System.DateTime.Now.Hour >= 7 && System.DateTime.Now.Hour <= 17;
		}
	}

	#endregion

	#region Public: Actions

	/// <summary>
	/// With both keys gone, LastFridayGranted falls back to 15 days ago and a new record is
	/// written. Because the new target is always in the future, the check that follows grants
	/// nothing.
	/// </summary>
	public static void Reset()
	{
		PlayerPrefs.DeleteKey("last_friday_reward");
		PlayerPrefs.DeleteKey(futureGiftKey);
		PlayerPrefs.Save();
		VipRecognitionFriday vipRecognitionFriday = FindObjectOfType<VipRecognitionFriday>();

		if(null != vipRecognitionFriday)
		{
			vipRecognitionFriday.ScheduleFutureGiftAndNotification();
			vipRecognitionFriday.FridayGiftLogic();
		}
	}

	private void OnBonusCollected()
	{
		FridayGiftLogic();
	}
	#endregion
	#region Lifecycle
	
	private void Start()
	{
		DoAsync();
	}

	/// <summary>
	/// Forces the player to get the VIP Friday promotion
	/// </summary>
	/// <param name="forceShow">If set to <c>true</c> force show.</param>
	public static void SimulateStart(bool forceShow = false)
	{
		VipRecognitionFriday instance = FindObjectOfType<VipRecognitionFriday>();
		if(instance == null) 
		{
			Debug.LogWarning("CS:::null");
			return;
		}

		// On an initialized instance, the flag makes Initialize grant the award directly instead
		// of running the date checks, and then clears the flag.
		instance.simulateForceShow = forceShow; 
		instance.DoAsync();
	}

	private void DoAsync()
	{
		isAsyncing = true;
		Initialize();
	}
	private void OnDataReady()
	{
		if(isAsyncing)
			return;
		Initialize();
	}
	
	#endregion
	#region Private: Instance Fields

	private bool isInitialized = false;
	
	#endregion
	#region Private: Initialization
	/**
	 * Adds the PurchaseCompleted event and marks us as initialized
	 */ 
	private void Initialize()
	{
		isAsyncing = false;
		// The first successful call only subscribes; every later call becomes a gift check.
		if(isInitialized)
		{
			if(simulateForceShow)
			{
				GrantFridayAward();
				simulateForceShow = false;
			}
			else
			{
				FridayGiftLogic();
			}
			return;
		}
		
		// Without App.Purchases nothing is subscribed and isInitialized stays false, so Update
		// stays idle.
		if(null != App.Purchases)
		{
			NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnBonusCollected");
			App.Purchases.addPurchaseListener(OnPurchaseCompleted, OnPurchaseFailed);
			isInitialized = true;
		}
	}
	
	private void OnPurchaseCompleted(NativePurchase purchased)
	{
		string sku = purchased.Sku;
		FridayGiftLogic();
	}
	
	public void OnPurchaseFailed(NativePurchase purchaseFailed)
	{
	}
	
	#endregion
	#region Private: User Interface Logic
	
	/// <summary>
	/// Forces the friday award.
	/// </summary>
	public void DebugHackShowFridayAward()
	{
		GrantFridayAward();
	}

	private void GrantFridayAward()
	{
		ConnectionlessPopupManager.GetWindow<VIPGiftPopup>().SetData(FiveDollarCredits);
		ConnectionlessPopupManager.EnableWindow<VIPGiftPopup>(128, true);
	}
	#endregion
	#region Private: Award Logic
	/// <summary>
	/// Writes locally that the player has collected the award.  Will not show again this week.
	/// </summary>
	public static void HandleCollected()
	{
		// The stored time marks the gift as collected, so a missed target date that is no later
		// than this time is not granted again.
		LastFridayGranted = System.DateTime.UtcNow;
	}

	private static string futureGiftKey = "player_scheduled_friday_gift";

	void Update()
	{
		if(isInitialized == false || Time.time < 5f || isAsyncing == true)
			return;

		if(Time.time > LastCheckTime + updateIntervalSeconds)
		{
			LastCheckTime = Time.time;
			FridayGiftLogic();
		}
	}

	void OnApplicationPause( bool pauseStatus )
	{
		if(pauseStatus == true)
			return;

		if(Time.time > 5f && App.Player != null)
		{
			FridayGiftLogic();
		}
	}

	private void PostNotification(DateTime targetTime,
	                              pririto.plugins.NotificationInterval interval, 
	                              string description, 
	                              string title)
	{
		// The notification fires at 09:00 local time on the target day, whatever time of day
		// targetTime holds.
		DateTime notificationTime = new DateTime(targetTime.Year,targetTime.Month,targetTime.Day, 9 ,0,0,DateTimeKind.Local);

		var dict = new Dictionary<string,object>();
		dict.Add("notification_type","4");
		
		pririto.plugins.LocalNotificationsPlugin.PostNotification(
			pririto.plugins.NotificationType.HAPPY_HOUR,notificationTime,interval,title,description,dict);
	}

	private enum TypeOfUser
	{
		NonBuyer,
		Buyer,
		Whale
	}

	static string _debugString = "VIP Friday Not Initialized Yet...";
	public static string GetDebugString()
	{
		return _debugString;
	}

	private bool FridayGiftLogic()
	{
		_debugString = "Last Friday Granted: " + LastFridayGranted.ToShortDateString() 
			+ "\nCurrent Date: " + DateTime.Now.ToShortDateString();

		var scheduledGift = ReadCurrentGift();
		// With no stored record it only schedules one and returns true, without granting.
		if(scheduledGift == null)
		{
			return ScheduleFutureGiftAndNotification();
		}

		DateTime targetDate = DateTime.Parse(scheduledGift["target_date"] as string);
		
		_debugString+= "\nNext Scheduled Gift: " 
			+ DateTime.Parse(scheduledGift["target_date"] as string).ToShortDateString();


		// Grants when the target is today, or when it has passed and is later than the last
		// collection; for example, last Friday's target with a collection two weeks ago qualifies.
		// Either way the record is replaced.
		if(SameDate(DateTime.Now, targetDate) 
		   || (MissedDate(targetDate,DateTime.Now) && DateTime.Compare(targetDate,LastFridayGranted) > 0)
		   )
		{
			if(GiftStillApplies(scheduledGift))
			{
				GrantFridayAward();
			}
			return ScheduleFutureGiftAndNotification();
		}
		else
		{
			// A future gift is rescheduled only when the player's type or eligibility has changed;
			// otherwise the record stays and the method returns false.
			if(GiftStillApplies(scheduledGift) == false)
			{
				return ScheduleFutureGiftAndNotification();
			}
		}
		return false;
	}

	

	private bool GiftStillApplies(Dictionary<string,object> scheduledGift)
	{
		// The "type" value parses back because the scheduler writes it with typeOfUser.ToString().
		TypeOfUser scheduledGiftType = (TypeOfUser) System.Enum.Parse(typeof(TypeOfUser),scheduledGift["type"].ToString());
		
		TypeOfUser currentUserType = FindOutTypeOfUser();
		if(currentUserType != scheduledGiftType)
		{
			return false;
		}
		
		DateTime scheduledDate = DateTime.Parse(scheduledGift["target_date"] as string);
		
		if(currentUserType == TypeOfUser.NonBuyer)
		{
			// A target 17 days after the last daily credits qualifies; one 10 days after does not.
			if((scheduledDate - App.Player.last_daily_credits.ToLocalTime()).TotalDays >= 14)
				return true;
		}
		
		if(currentUserType == TypeOfUser.Buyer)
		{
			// Buyers need at least 7 days between their last purchase and the target date.
			if((scheduledDate - App.Player.last_purchase.ToLocalTime()).TotalDays >= 7)
				return true;
		}
		
		if(currentUserType == TypeOfUser.Whale)
		{
			return true;
		}

		return false;
	}
	/// <summary>
	/// Returns true if the first date is before the second date
	/// </summary>
	/// <param name="targetDate"></param>
	/// <param name="currentDate"></param>
	private bool MissedDate(DateTime targetDate, DateTime currentDate)
	{
		return DateTime.Compare(targetDate,currentDate) < 0;
	}
	/// <summary>
	/// Returns true if both dates fall on the same day
	/// </summary>
	/// <param name="dateOne"></param>
	/// <param name="dateTwo"></param>
	private bool SameDate(DateTime dateOne, DateTime dateTwo)
	{
		// Compares calendar fields only and ignores the time of day.
		return dateOne.Day == dateTwo.Day && dateOne.Month == dateTwo.Month && dateOne.Year == dateTwo.Year;
	}


	private Dictionary<string,object> ReadCurrentGift()
	{	
		if(PlayerPrefs.HasKey(futureGiftKey) == false)
			return null;

		// A stored string that does not deserialize to a dictionary also yields null, which leads
		// to rescheduling.
		return Json.Deserialize(PlayerPrefs.GetString(futureGiftKey)) as Dictionary<string,object>;
	}
		
	private bool ScheduleFutureGiftAndNotification() 
	{	
		// Cancels the HAPPY_HOUR notification and deletes the stored record before the replacement
		// is written.
		CleanupFutureGifts();

		Dictionary<string,object> giftRecord = new Dictionary<string, object>();
		TypeOfUser typeOfUser = FindOutTypeOfUser();

		// Each user type stores the same fields; only the target date computation differs by type.
		switch(typeOfUser)
		{
			case TypeOfUser.NonBuyer:
				giftRecord.Add("target_date", GetNextDateWhenGiftWillApply(typeOfUser));
				giftRecord.Add("amount", FiveDollarCredits);
				giftRecord.Add("type", typeOfUser.ToString());
				break;
			case TypeOfUser.Whale:
				giftRecord.Add("target_date", GetNextDateWhenGiftWillApply(typeOfUser));
				giftRecord.Add("amount", FiveDollarCredits);
				giftRecord.Add("type", typeOfUser.ToString());
				break;
			case TypeOfUser.Buyer:
				giftRecord.Add("target_date", GetNextDateWhenGiftWillApply(typeOfUser));
				giftRecord.Add("amount", FiveDollarCredits);
				giftRecord.Add("type", typeOfUser.ToString());
				break;
		}

		// The weekly notification is posted only when scheduling happens on a Friday.
		if(DateTime.Now.DayOfWeek == System.DayOfWeek.Friday)
		{
			PostNotification((DateTime)giftRecord["target_date"], 
			                 pririto.plugins.NotificationInterval.WEEKLY,
			                 string.Empty,
			                 Localization.Localize("NM_DAILY_8","Your VIP gift is available! Collect NOW!"));
		}

		// target_date is stored from a DateTime and read back as a string, which FridayGiftLogic
		// and GiftStillApplies parse with DateTime.Parse.
		PlayerPrefs.SetString(futureGiftKey,Json.Serialize(giftRecord));
		PlayerPrefs.Save();

		return true;
	}

	private DateTime GetNextDateWhenGiftWillApply(TypeOfUser userType)
	{
		switch(userType)
		{
			case TypeOfUser.NonBuyer:

				//If it will be here after another credit drip, just put it on that day.
				DateTime targetDateWithCreditDrip = DateTime.Now.AddDays(DaysUntilNextFriday(7));
				TimeSpan spanUntilNextCreditDrip =  targetDateWithCreditDrip - App.Player.last_daily_credits;
				// For example, on a Wednesday DaysUntilNextFriday(7) is 9. With the last daily
				// credits 3 days ago the span is 12 days, so the gift moves to 16 days out.
				if(spanUntilNextCreditDrip.TotalDays >= 14)
					return targetDateWithCreditDrip;
				
				//Otherwise, put it on the next next friday
				return DateTime.Now.AddDays(DaysUntilNextFriday(14));
			case TypeOfUser.Buyer:
				int daysFromNow = DaysUntilNextFriday();
				TimeSpan spanUntilPurchaseFree = DateTime.Now - App.Player.last_purchase.ToLocalTime();
				// For example, on a Wednesday with a purchase 2 days ago, 2 + 2 = 4 is under 7, so
				// the target moves from 2 to 9 days out.
				if(spanUntilPurchaseFree.TotalDays + daysFromNow < 7)
				{
					daysFromNow = DaysUntilNextFriday(7);
				}
				return DateTime.Now.AddDays(daysFromNow);
			case TypeOfUser.Whale:
				return DateTime.Now.AddDays(DaysUntilNextFriday());
		}
		return DateTime.Now.AddDays(DaysUntilNextFriday(7));
	}
	
	private bool IsFriday()
	{
		return DateTime.Now.DayOfWeek == System.DayOfWeek.Friday;
	}

	private int DaysUntilNextFriday(int minimumDays = 0)
	{		
		switch(System.DateTime.Now.DayOfWeek)
		{
			case System.DayOfWeek.Friday: 
				// On a Friday the result is the following Friday, so the count is at least 1 +
				// minimumDays and never today.
				return 7 + minimumDays;
			case System.DayOfWeek.Saturday: 
				return 6 + minimumDays;
			case System.DayOfWeek.Sunday: 
				return 5 + minimumDays;
			case System.DayOfWeek.Monday: 
				return 4 + minimumDays;
			case System.DayOfWeek.Tuesday: 
				return 3 + minimumDays;
			case System.DayOfWeek.Wednesday: 
				return 2 + minimumDays;
			case System.DayOfWeek.Thursday: 
				return 1 + minimumDays;
		}		
		return 7 ;
	}
	private void CleanupFutureGifts()
	{
		pririto.plugins.LocalNotificationsPlugin.KillNotification(pririto.plugins.NotificationType.HAPPY_HOUR);
		PlayerPrefs.DeleteKey(futureGiftKey);
		PlayerPrefs.Save();
	}

	private TypeOfUser FindOutTypeOfUser()
	{
		// Whale status is checked only after a positive purchase total, so it takes priority over
		// Buyer.
		if(App.Player.TotalPurchase <= 0)
			return TypeOfUser.NonBuyer;

		if(VipRecognitionManager.PlayerIsWhale)
			return TypeOfUser.Whale;

		return TypeOfUser.Buyer;
	}
	
	private static System.DateTime LastFridayGranted
	{
		get
		{				
			string lastFriday  = PlayerPrefs.GetString("last_friday_reward", String.Empty);
			
			// A missing or unparsable value counts as 15 days ago, so any past target later than
			// that still counts as not granted.
			if(string.IsNullOrEmpty(lastFriday))
			{				
				return System.DateTime.UtcNow.AddDays(-15f);
			}
			System.DateTime lastTrigger;
			if(!lastFriday.TryParseDate(out lastTrigger))
			{
				return System.DateTime.UtcNow.AddDays(-15f);
			}
			return lastTrigger;
		}
		set
		{
			// Written in the sortable "s" format, without a time-zone offset.
			PlayerPrefs.SetString("last_friday_reward", value.ToString("s"));
		}
	}
	
	private System.TimeSpan TimeSinceLastGranted
	{
		get
		{
			return DateTime.UtcNow - LastFridayGranted;
		}
	}
	#endregion
}
