/*
 * Works out a club-points contribution for qualifying purchases and stores it on the
 * PurchaseModel. The points are only sent to ClubManager later, when ServerValidatedPurchase is
 * called with the same model.
 */
using System;
using UnityEngine;

public class ClubsBonusHandler : DefaultHandler
{
	private static ClubsBonusHandler _instance;
	
	public ClubsBonusHandler()
	{
		
	}	
	
	#region Private init
	private static bool _initialized = false;
	#endregion
	
	#region public
	public void ProcessPurchase(ref PurchaseModel currentPurchase)
	{
		if(!VipHandler.AcceptedVipPurchaseTypes.Contains(currentPurchase.PurchaseType))
		{
			return;
		}
				
		if (FeatureLocker.Instance == null)
			return;

		if (!FeatureLocker.Instance.HasFeature("CLUBS"))
			return;

		if (!FeatureLocker.IsFeatureUnlocked("CLUBS", 999999))
			return;
		
		// Example: a SalePrice of 4.99 rounds to 5, so the contribution is 5 times the club
		// multiplier plus the VIP-level club points. Any failed check above leaves ClubsApplied
		// and ClubsContribution untouched.
		int roundedPurchaseAmount = Mathf.RoundToInt(currentPurchase.SalePrice);
		currentPurchase.ClubsApplied = true;
		currentPurchase.ClubsContribution = (roundedPurchaseAmount * ClubManager.ClubPointsEarned_PurchaseMultiplier) + VipHandler.Instance.GetClubPointsByLevel(currentPurchase.VipLevel);
	}
	#endregion	
	
	#region static
		
	public static void ServerValidatedPurchase(ref PurchaseModel currentPurchase)
	{
		ClubManager.contribute(currentPurchase.ClubsContribution, ContributionCondition.PURCHASE_PACKAGE, true, false, 145);
	}
	#endregion
	
	private void Awake()
	{
		this.gameObject.transform.parent = null;
		_instance = this;
		DontDestroyOnLoad(this.gameObject);
		ClubsBonusHandler._initialized = true;
	}
	
	public static ClubsBonusHandler Instance
	{
		get
		{
			if (_instance == null) {
				GameObject prefab = new GameObject("ClubsBonusHandler");
				_instance = prefab.AddComponent<ClubsBonusHandler>();
			}
			return _instance;
		}
	}
}
