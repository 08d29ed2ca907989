/*
 * Receives the store's purchase callbacks and turns each completed purchase into player rewards.
 * OnPurchaseComplete classifies the SKU and runs the type-specific grant. It then passes the same
 * PurchaseModel through the VIP, registration, scratch-card, clubs and tracking steps before
 * saving the player and notifying StoreController. Later steps read values written by earlier
 * ones, such as SalePrice and credit amounts. Failures only log, notify StoreController and reset
 * scratch-card upsell state. The callbacks are registered once, in Initialize, by the surviving
 * singleton.
 */
using System;

using UnityEngine;
using pririto.storage;

public class PurchasesHandler : DefaultHandler
{
	/// <summary>
	/// Overwritten on every completed purchase.
	/// </summary>
	public PurchaseModel currentPurchaseModel;
	public NativePurchase currentNativePurchase;
	
	#region Init
	private static bool initialized = false;
	#endregion

	#region Properties
	private static PurchasesHandler _instance = null;
	
	public PurchasesHandler()
	{
	}
	#endregion

	#region Player Events
	private void OnPurchaseComplete(NativePurchase purchaseInfo)
	{
		string packId = purchaseInfo.Sku;
		// Reuses the model App.Purchases is tracking when there is one, so fields set before the
		// store call survive; otherwise it starts from an empty model.
		PurchaseModel model = App.Purchases.CurrentPurchase != null ? App.Purchases.CurrentPurchase : new PurchaseModel();
		Consumable type = DeterminePackageType(packId);
		model.PurchaseType = type;
		model.Id = packId;
		this.currentNativePurchase = purchaseInfo;
		this.currentPurchaseModel = model;
		
		// The grant must run first, because it fills SalePrice and the reward amounts that the
		// registration, scratch-card and clubs steps read afterwards.
		this.ExecutePurchaseFunction(ref model);
		
		VipHandler.Instance.ProcessPurchase(ref model);
		this.RegisterPurchase(ref model);
		
		// Runs after VipHandler, and the scratch-card amounts read the model's VipAddedCredits.
		ScratchCardHandler.Instance.ProcessPurchase(ref model);
		ClubsBonusHandler.Instance.ProcessPurchase(ref model);
		
		TrackingHandler.Instance.ProcessPurchase(model, purchaseInfo);
		
		this.Player.SaveState();
		
		#region PAYLINE_ADDITION
		Debug.Log("The current purchase " + model.ToString());
		StoreController.HandlePurchased(model);
		#endregion
	}
	private void ExecutePurchaseFunction(ref PurchaseModel currentPurchase)
	{
		// Coupon and chest types have no case here, so they grant nothing and leave the model's
		// prices as they were.
		switch(currentPurchase.PurchaseType)
		{
			case Consumable.credits:
				this.PurchasedCredits(ref currentPurchase);
				break;
			case Consumable.keys:
				this.PurchasedKeys(ref currentPurchase);
				break;
			case Consumable.eggs:
				this.PurchasedEggs(ref currentPurchase);
				break;
			case Consumable.powerups:
				PowerupPurchasedHandler.HandlePurchase(ref currentPurchase);
				break;
			case Consumable.powerspins:
				this.PurchasedPowerspins(ref currentPurchase);
				break;
			case Consumable.bundles:
				BundlesHandler.Instance.ProcessPurchase(ref currentPurchase);
				break;
			case Consumable.special:
				this.PurchasedSpecial(ref currentPurchase);
				break;
		}
	}
	private void OnPurchaseFailed(NativePurchase purchase)
	{
		Debug.LogError("Failed purchase " + purchase.ErrorCode  + " Original Error Message: " + purchase.RawError);
		StoreController.HandlePurchaseFailed(purchase);
		ScratchCardHandler.Instance.Clear();
	}
	#endregion
	
	#region public
	/// <summary>
	/// Checks substrings in a fixed order and returns the first match, so an id containing both
	/// "credits" and "keys" counts as credits. A match at position 0 is ignored because the test is
	/// greater than zero. Example: in "pack_eggs_10", "eggs" is found at 5, so the result is eggs;
	/// "eggs_10" falls through to special.
	/// </summary>
	public static Consumable DeterminePackageType(string packageId)
	{
		
		if(packageId.LastIndexOf(CREDITS) > 0)
		{
			return Consumable.credits;
		}
		else if(packageId.LastIndexOf(KEYS) > 0)
		{
			return Consumable.keys;
		}
		else if(packageId.LastIndexOf(POWERUPS) > 0)
		{
			return Consumable.powerups;
		}
		else if(packageId.LastIndexOf(POWERSPINS) > 0)
		{
			return Consumable.powerspins;
		}
		else if(packageId.LastIndexOf(EGGS) > 0)
		{
			return Consumable.eggs;
		}
		else if(packageId.LastIndexOf(BUNDLES) > 0)
		{
			return Consumable.bundles;
		}
		else if(packageId.LastIndexOf(COUPONS) > 0)
		{
			return Consumable.coupons;
		}
		else if(packageId.LastIndexOf(CHEST) > 0)
		{
			return Consumable.chest;
		}
		
		return Consumable.special;
	}
	/// <summary>
	/// Returns the sale price for the six catalogue types, falling back to 1.99 when the key is
	/// missing. Special, coupon and chest ids always get 1.99.
	/// </summary>
	public static float GetPriceByPackageId(string packId)
	{
		Consumable type = PurchasesHandler.DeterminePackageType(packId);
		switch(type)
		{
			case Consumable.credits:
			case Consumable.powerups:
			case Consumable.keys:
			case Consumable.eggs:
			case Consumable.powerspins:
			case Consumable.bundles:
				return PackagesManager.GetPackageById(packId).getFloat("sale_price", 1.99f);
			default:
				return 1.99f;
		}
	}
	#endregion
	#region private

	/// <summary>
	/// LastPurchasePrice keeps the highest sale price seen so far, not the latest one.
	/// TotalPurchase is a running sum.
	/// </summary>
	private void RegisterPurchase(ref PurchaseModel purchase) 
	{
		this.Player.MaxItemPurchased = purchase.Id;
		this.Player.last_purchase = System.DateTime.UtcNow;
		this.Player.TotalPurchase += purchase.SalePrice;
        this.Player.LastPurchasePrice = System.Math.Max(this.Player.LastPurchasePrice, purchase.SalePrice);
	}
	private void PurchasedCredits(ref PurchaseModel currentPurchase)
	{
		var packageDictionary = this.GetPackage(currentPurchase.Id);
		var totalAmount = this.GetTotalAmountByPackage(packageDictionary, CREDITS);
		
		this.RewardPlayer(Consumable.credits, totalAmount);
		
		currentPurchase.AddReward(CREDITS, (int)totalAmount);
		currentPurchase.SalePrice = packageDictionary.getFloat("sale_price", 1f);
		currentPurchase.FalsePrice = packageDictionary.getFloat("regular_price", 1f);
	}	
	private void PurchasedKeys(ref PurchaseModel currentPurchase)
	{
		var packageDictionary = this.GetPackage(currentPurchase.Id);
		var totalAmount = this.GetTotalAmountByPackage(packageDictionary, KEYS);
		
		this.RewardPlayer(Consumable.keys, totalAmount);

		currentPurchase.AddReward(KEYS, totalAmount);
		currentPurchase.SalePrice = packageDictionary.getFloat("sale_price", 1f);
		currentPurchase.FalsePrice = packageDictionary.getFloat("regular_price", 1f);
	}	
	private void PurchasedEggs(ref PurchaseModel currentPurchase)
	{
		var packageDictionary = this.GetPackage(currentPurchase.Id);
		var totalAmount = this.GetTotalAmountByPackage(packageDictionary, EGGS);
		
		this.RewardPlayer(Consumable.eggs, totalAmount);
		
		currentPurchase.AddReward(EGGS, totalAmount);
		currentPurchase.SalePrice = packageDictionary.getFloat("sale_price", 1f);
		currentPurchase.FalsePrice = packageDictionary.getFloat("regular_price", 1f);
	}
	private void PurchasedPowerups(ref PurchaseModel currentPurchase)
	{
		var packageDictionary = this.GetPackage(currentPurchase.Id);
		var totalAmount = this.GetTotalAmountByPackage(packageDictionary, POWERUPS);
		
		this.RewardPlayer(Consumable.powerups, totalAmount);
		
		currentPurchase.AddReward(POWERUPS, totalAmount);
		currentPurchase.SalePrice = packageDictionary.getFloat("sale_price", 1f);
		currentPurchase.FalsePrice = packageDictionary.getFloat("regular_price", 1f);
	}
	
	/// <summary>
	/// Reads the id's last character as a digit and adds one to the powerup count stored under
	/// "pu&lt;digit&gt;x", so an id ending in 5 increments "pu5x". A non-digit last character makes
	/// int.Parse throw FormatException.
	/// </summary>
	private void PurchasedPowerspins(ref PurchaseModel currentPurchase)
	{
		string packId = currentPurchase.Id.Substring(currentPurchase.Id.Length-1, 1);
		int pu = int.Parse(packId);
		
		pu -= 3;
		
		string powerupId = "pu" + packId + "x";
		
		if(this.Player.Properties.powerups.ContainsKey(powerupId))
		{
			int amount = this.Player.Properties.powerups[powerupId];
			amount++;
			
			this.Player.Properties.powerups[powerupId] = amount;
		}
		else
		{
			this.Player.Properties.powerups.Add(powerupId, 1);
		}
	}
	
	/// <summary>
	/// Both prices come from the same special-purchase lookup before SpecialPurchaseManager handles
	/// the model.
	/// </summary>
	private void PurchasedSpecial(ref PurchaseModel currentPurchase)
	{
		currentPurchase.SalePrice = PackagesManager.GetPriceForSpecialPurchase(currentPurchase.Id);
		currentPurchase.FalsePrice = PackagesManager.GetPriceForSpecialPurchase(currentPurchase.Id);
		SpecialPurchaseManager.Instance.HandlePurchased(ref currentPurchase);
	}
	#endregion
	
	/// <summary>
	/// Prefers an existing component in the scene before creating a new GameObject for one.
	/// </summary>
	public static PurchasesHandler Instance
	{
		get
		{
			if (_instance == null) {
				_instance = UnityEngine.Object.FindObjectOfType<PurchasesHandler>();
				if (_instance == null) {
					GameObject prefab = new GameObject("PurchasesHandler");
					_instance = prefab.AddComponent<PurchasesHandler>();
				}
			}
			return _instance;
		}

	}

	private void Awake()
	{
		this.Initialize();
	}
	
	private void Initialize()
	{
		// A copy created after initialization destroys itself, so the purchase listener is added
		// only once.
		if (initialized && this.gameObject != _instance.gameObject) {
			Destroy(this.gameObject);
			return;
		}
		_instance = this;		
		// Detaching to the root is required because DontDestroyOnLoad only keeps root objects
		// across scene loads.
		this.gameObject.transform.parent = null;		
		DontDestroyOnLoad(this.gameObject);

		App.Purchases.addPurchaseListener(OnPurchaseComplete, OnPurchaseFailed);
		initialized = true;
	}
}
