/*
 * Tracks a pending consolation award in PlayerPrefs. A package purchase stores a quarter of its
 * credits when that is larger than the stored value. TryShowConsolation clears the value for whale
 * players. GrantLowCreditAward sets a static flag instead, and the next spin-ended notification
 * clears the value. Awake subscribes to data-ready notifications, and to spin-ended notifications
 * only when OOCFlow.Instance is null.
 */
using UnityEngine;
using pririto.storage;

public class ConsolationAward : MonoBehaviour
{
	#region Public: Properties

	/// <summary>
	/// Estimated credits this player has purchased since playerPayTime was added.
	/// </summary>
	private static float EstimatedCreditsPurchased
	{
		get
		{
			return App.Player.TotalPurchase * PackagesManager.GetAmountPerUnitSpent();
		}
	}
	
	private static float StoredLowCreditsAward
	{
		get
		{
			// Defaults to 0 when the key is unset, in which case both award routines return false.
			return PlayerPrefs.GetFloat("locred_award", 0.0f);
		}
		set
		{
			PlayerPrefs.SetFloat("locred_award", value);
		}
	}
	
	#endregion
	
	#region Lifecycle
	
	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		if (null == OOCFlow.Instance)
		{
			NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		}
	}
	
	#endregion
	
	#region Private: State
	
	private bool isInitialized = false;
	
	#endregion
	
	private void DataReady()
	{
		Initialize();
	}

	private void Initialize()
	{
		if(isInitialized)
			return;
		
		isInitialized=true;
	}


	private void PurchaseSuccess(string packageId)
	{
		JsonDictionary package = PackagesManager.GetPackageById(packageId);
		if(package == null)
			return;

		JsonDictionary rewards = package.getJsonDictionary("rewards");
		float creditsToGrant = (float)rewards.getFloat("credits",0);
		
		// Falls back to the package's top-level "amount" when the rewards give no positive
		// credits; for example, an amount of 1000 yields an award of 250.
		if(creditsToGrant <= 0 )
			creditsToGrant = package.getFloat("amount",0);
		
		float awardCredits = creditsToGrant * 0.25f;
		
		// Keeps only the largest pending award, so a later, smaller purchase does not lower it.
		if(StoredLowCreditsAward < awardCredits)
		{			
			StoredLowCreditsAward = awardCredits;
		}
	}

	/**
	* FLOW 
	* 
	* TryShowConsolation --> if VipRecognitionManager.PlayerIsWhale==true && StoredLowCredit>0
	* 		Then Show consolation Popup
	* LowCreditAward --> if (storedLowCredits > 0 )
	* 	Then Show Consolation ( from Wheel Flow )
	* 		If consolation shown just at the end of the spin ( no coins bonus functionality )
	* 			set StoredCredits = 0
	*/
	public static bool TryShowConsolation()
	{
		Debug.LogWarning("TRY SHOW CONSOLATION");
		
		if(VipRecognitionManager.PlayerIsWhale == false)
		{
			return false;
		}

		if(StoredLowCreditsAward <= 0)
		{
			return false;
		}

		Debug.LogWarning("... SHOWING!");
		StoredLowCreditsAward = 0.0f;
		return true;
	}

	private void PurchaseFailed(string message)
	{
		
	}



	public static bool GrantLowCreditAward()
	{
		
		if(StoredLowCreditsAward<= 0)
		{
			return false;
		}

		// The stored award is not cleared here; OnSpinEnded clears it once this flag is set.
		waitingToShowAtSpinEnd = true;
		return true;
	}

	static bool waitingToShowAtSpinEnd = false;

	private void OnSpinEnded(Notification notification)
	{
		if(waitingToShowAtSpinEnd == false)
		{
			return;
		}

		StoredLowCreditsAward = 0;
		waitingToShowAtSpinEnd = false;
	}
}
