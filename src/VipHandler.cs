/*
 * Tracks the player's VIP level from accumulated VIP points and applies VIP rewards to purchases.
 * ProcessPurchase grants bonus credits, keys and eggs for some purchase types. For accepted types
 * it turns the sale price into points through a fixed price-tier table, scales them by the current
 * level's vip_pct, records the details on the purchase and adds them to App.Player.VipPonts. A
 * level is the count of leading entries in VipEconomy's configuration whose req_points the total
 * reaches. Per-level getters index that list at level minus one, so level 0 yields zero bonuses. A
 * separate dollar-based table backs GetVIPLevelOld.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * Handles the purchases and inspects them, given they have VIP.
 */
public class VipHandler : DefaultHandler {
	public const bool isEnabled = true;
  /// <summary>
  /// Types in this list receive bonus items, while AcceptedVipPurchaseTypes also earns points;
  /// powerups and special earn points but no bonus items.
  /// </summary>
  public static List<Consumable> AppliedVipPurchaseTypes = new List<Consumable> { Consumable.credits, Consumable.keys, Consumable.eggs, Consumable.sale, Consumable.subscription, Consumable.bundles };
  public static List<Consumable> AcceptedVipPurchaseTypes = new List<Consumable> { Consumable.credits, Consumable.keys, Consumable.eggs, Consumable.powerups, Consumable.sale, Consumable.subscription, Consumable.special, Consumable.bundles };


  /// <summary>
  /// Index i holds level i + 1, and dollars_required rises with each entry, which GetVIPLevelOld's
  /// early break depends on.
  /// </summary>
  private static List<Dictionary<string, int>> oldVIPBonuses = new List<Dictionary<string, int>>(){
	  // VIP LEVEL 0 - NO BONUS
	  /* level 1 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 15},
		  {COUPON_BONUS, 20},
		  {"club_points", 10}
	  },
	  /* level 2 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 40},
		  {COUPON_BONUS, 30},
		  {"club_points", 15}
	  },
	  /* level 3 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 65},
		  {COUPON_BONUS, 40},
		  {"club_points", 20}
	  },
	  /* level 4 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 100},
		  {COUPON_BONUS, 50},
		  {"club_points", 25}
	  },
	  /* level 5 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 135},
		  {COUPON_BONUS, 55},
		  {"club_points", 35}
	  },
	  /* level 6 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 185},
		  {COUPON_BONUS, 60},
		  {"club_points", 45}
	  },
	  /* level 7 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 250},
		  {COUPON_BONUS, 65},
		  {"club_points", 55}
	  },
	  /* level 8 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 325},
		  {COUPON_BONUS, 70},
		  {"club_points", 65}
	  },
	  /* level 9 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 400},
		  {COUPON_BONUS, 80},
		  {"club_points", 75}
	  },
	  /* level 10 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 500},
		  {COUPON_BONUS, 90},
		  {"club_points", 100}
	  },
	  /* level 11 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 600},
		  {COUPON_BONUS, 100},
		  {"club_points", 125}
	  },
	  /* level 12 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 700},
		  {COUPON_BONUS, 110},
		  {"club_points", 150}
	  },
	  /* level 13 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 800},
		  {COUPON_BONUS, 120},
		  {"club_points", 175}
	  },
	  /* level 14 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 900},
		  {COUPON_BONUS, 130},
		  {"club_points", 200}
	  },
	  /* level 15 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 1000},
		  {COUPON_BONUS, 140},
		  {"club_points", 225}
	  },
	  /* level 16 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 1250},
		  {COUPON_BONUS, 160},
		  {"club_points", 275}
	  },
	  /* level 17 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 1500},
		  {COUPON_BONUS, 180},
		  {"club_points", 325}
	  },
	  /* level 18 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 1750},
		  {COUPON_BONUS, 200},
		  {"club_points", 375}
	  },
	  /* level 19 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 2000},
		  {COUPON_BONUS, 220},
		  {"club_points", 425}
	  },
	  /* level 20 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 2500},
		  {COUPON_BONUS, 250},
		  {"club_points", 500}
	  },
	  /* level 21 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 3000},
		  {COUPON_BONUS, 300},
		  {"club_points", 575}
	  },
	  /* level 22 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 3500},
		  {COUPON_BONUS, 350},
		  {"club_points", 650}
	  },
	  /* level 23 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 4000},
		  {COUPON_BONUS, 400},
		  {"club_points", 725}
	  },
	  /* level 24 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 4500},
		  {COUPON_BONUS, 450},
		  {"club_points", 800}
	  },
	  /* level 25 */
	  new Dictionary<string, int>(){
		  {"dollars_required", 5500},
		  {COUPON_BONUS, 500},
		  {"club_points", 1000}
	  }
  };


  private static VipHandler _instance;

  /// <summary>
  /// Keeps the lazily created handler alive across scene loads.
  /// </summary>
  private void Awake()
  {
    DontDestroyOnLoad(this.gameObject);
  }

  public int TotalPlayerPoints
  {
    get
    {
      return App.Player.VipPonts;
    }
  }

  /// <summary>
  /// Creates a GameObject carrying the component on first access and reuses the cached instance
  /// after that.
  /// </summary>
  public static VipHandler Instance
  {
    get
    {
      if (_instance == null)
      {
        GameObject go = new GameObject("VipHandler");
        _instance = go.AddComponent<VipHandler>();
      }
      return _instance;
    }
  }

  /// <summary>
  /// Bonus percents and level are read before the new points are added, so a purchase is rewarded
  /// and recorded at the player's pre-purchase level.
  /// </summary>
  public void ProcessPurchase(ref PurchaseModel currentPurchase)
  {
    if (!AcceptedVipPurchaseTypes.Contains(currentPurchase.PurchaseType))
      return;

    if(AppliedVipPurchaseTypes.Contains(currentPurchase.PurchaseType))
    {
			// Credits from bundles skip the first-purchase rate, keys always use it and eggs use
			// the default of true; decimal.ToInt32 truncates, so 150 × 0.15 = 22.5 grants 22.
			int addedCredits = decimal.ToInt32(GetAdditionalAmountByAmount(currentPurchase.Credits, currentPurchase.PurchaseType != Consumable.bundles));
			int addedKeys = decimal.ToInt32(GetAdditionalAmountByAmount(currentPurchase.Keys, true));
			int addedEggs = decimal.ToInt32(GetAdditionalAmountByAmount(currentPurchase.Eggs));
	    
			// Each added amount is granted to the player and also written onto the purchase.
			RewardPlayer(Consumable.credits, addedCredits);
			RewardPlayer(Consumable.keys, addedKeys);
			RewardPlayer(Consumable.eggs, addedEggs);
			
			currentPurchase.VipAddedCredits = addedCredits;
			currentPurchase.VipAddedKeys = addedKeys;
			currentPurchase.VipAddedEggs = addedEggs;
    }
    
    if (AcceptedVipPurchaseTypes.Contains(currentPurchase.PurchaseType))
    {
			// Example: a 4.99 price gives 455 points; with vip_pct 10, the bonus is (int)45.5 =
			// 45, for a total of 500.
			int incomingPointsRequired = CalculateVIPPointsFromPrice(currentPurchase.SalePrice);
			int incomingPointsDynamic = (int)(GetVIPPercentBonus() * incomingPointsRequired);
			int incomingTotalPoints = incomingPointsRequired + incomingPointsDynamic;

			currentPurchase.VipLevel = GetVIPLevel();
			currentPurchase.VipContribution = incomingTotalPoints;
      currentPurchase.VipApplied = true;

      App.Player.VipPonts += incomingTotalPoints;
    }

  }

	// GIVEN CURRENT PLAYER POINTS + N_POINTS, HOW MANY VIP POINTS SHOULD WE HAVE THEN?
	public int HypothesizeTotalVIPPointsFromPurchase(PurchaseModel hypotheticalPurchase)
	{
		// Same formula as ProcessPurchase, but it only reads state and changes nothing.
		int incomingPointsRequired = CalculateVIPPointsFromPrice(hypotheticalPurchase.SalePrice);
		int incomingPointsDynamic = (int)(GetVIPPercentBonus() * incomingPointsRequired);
		int incomingTotalPoints = incomingPointsRequired + incomingPointsDynamic;

		return TotalPlayerPoints + incomingTotalPoints;
	}

	public int HypothesizeVIPLevelFromPurchase(PurchaseModel hypotheticalPurchase)
	{
		// calculate vip points this would have given us!
		int hypotheticalTotalPoints = HypothesizeTotalVIPPointsFromPurchase(hypotheticalPurchase);

		// lookup on the vip doc: our level under this scenario
		return GetVIPLevel(hypotheticalTotalPoints);
	}

	/// <summary>
	/// Returns the current level's vip_pct as a fraction, or 0 at level 0.
	/// </summary>
	public float GetVIPPercentBonus()
	{
		int vipLevelZeroIndexing = GetVIPLevel()-1;
		int vipBonusFromConfig = (vipLevelZeroIndexing >= 0)? GetVIPConfiguration()[vipLevelZeroIndexing]["vip_pct"] : 0;
		float vipPercent = vipBonusFromConfig/100f;

		return vipPercent;
	}


	// Returns the VIP Points INT for a given amount
	public int CalculateVIPPointsFromPrice(float price)
	{
        // Each tier is an inclusive upper bound, so 5.00 falls in the 5.99 tier (546), zero or
        // negative prices give 90, and anything above 999.99 is capped at 93000.
        if (price <= 0.99f)
        {
            return 90;
        }
        else if (price <= 1.99f)
        {
            return 180;
        }
        else if (price <= 2.99f)
        {
            return 272;
        }
        else if (price <= 3.99f)
        {
            return 363;
        }
        else if (price <= 4.99f)
        {
            return 455;
        }
        else if (price <= 5.99f)
        {
            return 546;
        }
        else if (price <= 6.99f)
        {
            return 638;
        }
        else if (price <= 7.99f)
        {
            return 730;
        }
        else if (price <= 8.99f)
        {
            return 822;
        }
        else if (price <= 9.99f)
        {
            return 915;
        }
        else if (price <= 14.99f)
        {
            return 1376;
        }
        else if (price <= 19.99f)
        {
            return 1840;
        }
        else if (price <= 29.99f)
        {
            return 2762;
        }
        else if (price <= 39.99f)
        {
            return 3685;
        }
        else if (price <= 49.99f)
        {
            return 4610;
        }
        else if (price <= 59.99f)
        {
            return 5533;
        }
        else if (price <= 69.99f)
        {
            return 6456;
        }
        else if (price <= 79.99f)
        {
            return 7379;
        }
        else if (price <= 89.99f)
        {
            return 8301;
        }
        else if (price <= 99.99f)
        {
            return 9225;
        }
        else if (price <= 199.99f)
        {
            return 18500;
        }
        else if (price <= 499.99f)
        {
            return 46400;
        }
        else if (price <= 999.99f)
        {
            return 93000;
        }
        else
        {
            return 93000;
        }
   }



  /// <summary>
  /// Credits and keys pass true here, so a player with no prior purchases gets the 200% rate.
  /// </summary>
  public decimal GetAdditionalAmountByAmount(decimal amount, bool considerFirstPurchase = true)
  {
      if (considerFirstPurchase)
      { // default is credits and we discount the first purchase
        return amount * (decimal)GetPurchasePercentByLevel();
      }
      else
      { // special items and bundles don't participate in the first purchase discount
        return amount * (decimal)GetPurchasePercentWithoutFirst();
      }
  }

  public float GetPurchasePercentByLevel(int level = -1)
  {
    // The level argument matters only after the first purchase, because with TotalPurchase at or
    // below zero the rate is 2 (that is, +200%).
    if (App.Player.TotalPurchase <= 0) // 200% first time bonus
        return 2f;
    else
        return GetPurchasePercentWithoutFirst(level);
  }

	public float GetPurchasePercentWithoutFirst(int level = -1)
	{
		if(level == -1)
		{
			level = GetVIPLevel();
		}

		// Converts the 1-based level to a list index; level 0 becomes -1 and yields 0%.
		level--;
		int purchasePctFromConfig = (level >= 0)? GetVIPConfiguration()[level]["purchase_pct"] : 0;
		float purchasePercent = purchasePctFromConfig/100f;
		
		return purchasePercent;
	}

	public float GetLoginBonusPercentByLevel(int cardLevel = -1)
	{
		if(cardLevel == -1)
		{
			cardLevel = GetVIPLevel();
		}

		// Same index shift as the purchase percent, reading login_pct instead.
		cardLevel--;
	    int loginPctFromConfig = (cardLevel >= 0)? GetVIPConfiguration()[cardLevel]["login_pct"] : 0;
		 float loginPercent = loginPctFromConfig/100f;
		
		return loginPercent;
	}

	public float GetVipPercentByLevel(int cardLevel = -1)
	{
		if(cardLevel == -1)
		{
			cardLevel = GetVIPLevel();
		}

		// Same index shift, reading vip_pct.
		cardLevel--;
	    int vipPctFromConfig = (cardLevel >= 0)? GetVIPConfiguration()[cardLevel]["vip_pct"] : 0;
		 float vipPercent = vipPctFromConfig/100f;
		
		return vipPercent;
	}

  public int GetClubPointsByLevel(int level = -1)
  {
		if(level == -1)
		{
			level = GetVIPLevel();
		}

		// Same index shift; level 0 earns no club points.
		level--;
		int clubPointsFromConfig = (level >= 0)? GetVIPConfiguration()[level]["club_points"] : 0; 

		return clubPointsFromConfig;
  }

  // Spots the current progress on the actual level ups, between current and next one.
  public float GetLevelProgressPercent(int level = -1)
  {
    // if 'level' is -1 then we will do the request upstream of us. Otherwise we will be fine
    if (level == -1)
        level = GetVIPLevel();

    // At or above the top level, progress is reported as full.
    if (level >= GetMaxVIPLevel())
      return 1;

    // Points already earned on this VIP Level
    float currentPoints = Mathf.Max(TotalPlayerPoints - ((level > 0)?GetRequiredPointsByIndex(level - 1): 0), 0);
    // Get the amount required to get to current level
    float totalInThisStep = GetTotalPointsToEarnThisLevel(level);

  	// The clamp matters when a level below the player's real one is passed, since the points would
  	// then exceed that step.
  	return Mathf.Min(currentPoints/totalInThisStep, 1f);
  }

  public int GetPointsEarnedThisLevel(int totalPlayerPoints = -1)
  {
    if (totalPlayerPoints == -1)
      totalPlayerPoints = TotalPlayerPoints;

    // Derives the level from the given total, not the stored one, so hypothetical totals work too.
    int playerLevel = GetVIPLevel(totalPlayerPoints);

    int fromLevelRequiredPoints = (playerLevel > 0)?GetRequiredPointsByIndex(playerLevel-1): 0;
   
    int result = Mathf.Max(totalPlayerPoints - fromLevelRequiredPoints, 0);

    return result;
  }

  public int GetTotalPointsToEarnThisLevel(int level = -1)
  {
    if (level == -1)
      level = GetVIPLevel();

    // At the top level the index is clamped to the last threshold, so the step size comes out as
    // 0.
    int upToLevelRequiredPoints = GetRequiredPointsByIndex(level);
    int fromLevelRequiredPoints = (level > 0)?GetRequiredPointsByIndex(level - 1): 0;

    int result = upToLevelRequiredPoints - fromLevelRequiredPoints;

    return result;
  }

  public bool IsMaxLevel()
  {
		return GetVIPLevel() >= GetMaxVIPLevel();
  }

  /// <summary>
  /// The highest reachable level equals the number of configuration entries.
  /// </summary>
  public int GetMaxVIPLevel()
  {
		return GetVIPConfiguration().Count;
  }

  // Gets VIP level from the old VIP computation
  public static int GetVIPLevelOld(float playerTotalPurchased)
  {
    // based on total purchase value, returns the correct vip level
    float PlayerGotFreeItemCorrection = (PlayerPrefs.GetInt("player_got_free_item", 0) > 0)?1.99f:0;
    // Example: 13.50 spent plus the 1.99 free-item correction gives 15.49, which ceils to 16 and
    // reaches the 15-dollar first level.
    float playerTotalPurchaseCorrected = playerTotalPurchased + PlayerGotFreeItemCorrection;
    int ceiledPurchased = (int)Mathf.Ceil(playerTotalPurchaseCorrected);
    int result = 0;

    foreach (var item in GetOldVipValues())
    {
      if (ceiledPurchased >= item["dollars_required"])
      {
        result++;
      }
      else
      {
        // if the level is not reached, the ones that follow will not be as well.
        break;
      }
    }

    return result;
  }

	// fromPoints = -1 means current user
	// Otherwise, you can pass the points you'd have in a hypothetical premise
	public int GetVIPLevel(int fromPoints = -1)
	{
		// -1 selects the player's stored points; any other value is treated as a hypothetical
		// total.
		int totalVIPPoints = (fromPoints == -1)?TotalPlayerPoints:fromPoints;
		int result = 0;
		
		foreach (var item in GetVIPConfiguration())
		{
			// The count is valid only if req_points rise through the list, because the loop stops
			// at the first unmet threshold.
			if (totalVIPPoints >= item["req_points"])
			{
				result++;
			}
			else
			{
				// if the level is not reached, the ones that follow will not be as well.
				break;
			}
		}
		
		return result;
	}

	// The list of the VIP values with their thresholds:
	// the required points, the VIP%, the club points, as well as
	// the purchase and login bonus percents.
	public static List<Dictionary<string, int>> GetVIPConfiguration()
	{
		// Each getter calls this on every use; nothing in this file caches the list.
		return VipEconomy.GetVipConfiguration();
	}

	public int GetClubPointsByIndex(int index)
	{
		return GetVIPConfiguration()[index]["club_points"];
	}

	public int GetVIPPurchasePercentByIndex(int index)
	{
		return GetVIPConfiguration()[index]["purchase_pct"];
	}
	
	public int GetLoginBonusPercentByIndex(int index)
	{
		return GetVIPConfiguration()[index]["login_pct"];
	}

	public int GetVipPercentByIndex(int index)
	{
		return GetVIPConfiguration()[index]["vip_pct"];
	}
	
	public int GetRequiredPointsByIndex(int index)
	{
		// An index past the end is clamped to the top threshold instead of throwing.
		if (index >= GetVIPConfiguration().Count) 
			return GetMaxRequiredPoints();
	  
		return GetVIPConfiguration()[index]["req_points"];
	}
	
	public int GetMaxRequiredPoints()
	{
		// These Max getters read the last entry and need a non-empty configuration.
		return GetVIPConfiguration()[GetVIPConfiguration().Count-1]["req_points"];
	}
	
	public int GetMaxBonus()
	{
		return GetVIPConfiguration()[GetVIPConfiguration().Count-1]["purchase_pct"];
	}

	public int GetMaxClubPoints()
	{
		return GetVIPConfiguration()[GetVIPConfiguration().Count-1]["club_points"];
	}
	
	public int GetMaxAmountAchievable()
	{
		// The Achievable getters read the second-to-last entry and need at least two entries.
		return GetVIPConfiguration()[GetVIPConfiguration().Count-2]["req_points"];
	}
		
	public int GetMaxBonusAchievable()
	{
		return GetVIPConfiguration()[GetVIPConfiguration().Count-2]["purchase_pct"];
	}

	public int GetMaxClubPointsAchievable()
	{
		return GetVIPConfiguration()[GetVIPConfiguration().Count-2]["club_points"];
	}

  public static List<Dictionary<string, int>> GetOldVipValues()
  {
    return oldVIPBonuses;
  }
}
