/*
 * Grants bundle purchases: ProcessPurchase looks the purchased id up through PackagesManager,
 * credits the player with the bundle's credits, eggs, powerups, keys and free cards, records the
 * same amounts on the PurchaseModel, then copies the bundle's prices onto it. The index-based
 * getters each read one field of a bundle for display or pricing. One instance lives across scene
 * loads and is reached through Instance, which creates a GameObject for it on first use.
 */
using UnityEngine;
using pririto.storage;

public class BundlesHandler : DefaultHandler
{
	private static BundlesHandler _instance;
	
	public BundlesHandler()
	{
		
	}
	private static bool _initialized = false;
	#region public
	/// <summary>
	/// Called from PurchasesHandler for bundle-type SKUs. A bundle without price keys reports 1 for
	/// both prices, so RegisterPurchase later adds 1 to the player's total.
	/// </summary>
	public void ProcessPurchase(ref PurchaseModel purchase)
	{
		var bundle = this.GetBundleById(purchase.Id);
		this.GiveRewardsToPlayer(bundle, ref purchase);
		
		purchase.SalePrice = bundle.getFloat("sale_price", 1f);
		purchase.FalsePrice = bundle.getFloat("regular_price", 1f);
	}
	
	#endregion
	
	#region private
	
	/// <summary>
	/// Each of the five counts defaults to 0 when its key is absent, and a zero count still goes
	/// through both RewardPlayer and AddReward.
	/// </summary>
	private void GiveRewardsToPlayer(JsonDictionary rewards, ref PurchaseModel purchase)
	{
		this.RewardPlayer(Consumable.credits, rewards.getInt(CREDITS, 0));
		this.RewardPlayer(Consumable.eggs, rewards.getInt(EGGS, 0));
		this.RewardPlayer(Consumable.powerups, rewards.getInt(POWERUPS, 0));
		this.RewardPlayer(Consumable.keys, rewards.getInt(KEYS, 0));
		this.RewardPlayer(Consumable.freecards, rewards.getInt(FREECARDS, 0));
		
		purchase.AddReward(CREDITS, rewards.getInt(CREDITS, 0));
		purchase.AddReward(EGGS, rewards.getInt(EGGS, 0));
		purchase.AddReward(POWERUPS, rewards.getInt(POWERUPS, 0));
		purchase.AddReward(KEYS, rewards.getInt(KEYS, 0));
		purchase.AddReward(FREECARDS, rewards.getInt(FREECARDS, 0));
	}
	#endregion
	
	public JsonDictionary GetBundleByIndex(int index)
	{
		return PackagesManager.GetBundleByIndex(index);
	}
	public JsonDictionary GetBundleById(string bundleId)
	{
		return PackagesManager.GetBundleById(bundleId);
	}
	public int GetBundlesCount()
	{
		return PackagesManager.GetBundlesCount();
	}
	/// <summary>
	/// Returns 0 when the bundle has no price key, unlike ProcessPurchase, which falls back to 1.
	/// </summary>
	public float GetPriceOfBundleByIndex(int index)
	{
		JsonDictionary bundle = this.GetBundleByIndex(index);
		
		return bundle.getFloat("price", 0);
	}
	public float GetCreditsOfBundleByIndex(int index)
	{
		JsonDictionary bundle = this.GetBundleByIndex(index);
		
		return bundle.getInt(DefaultHandler.CREDITS, 0);
	}
	public float GetKeysOfBundleByIndex(int index)
	{
		JsonDictionary bundle = this.GetBundleByIndex(index);
		
		return bundle.getInt(DefaultHandler.KEYS, 0);
	}

	public float GetPowerupsOfBundleByIndex(int index)
	{
		JsonDictionary bundle = this.GetBundleByIndex(index);
		
		return bundle.getInt(DefaultHandler.POWERUPS, 0);
	}
	public float GetEggsOfBundleByIndex(int index)
	{
		JsonDictionary bundle = this.GetBundleByIndex(index);
		
		return bundle.getInt(DefaultHandler.EGGS, 0);
	}

	private void Awake()
	{
		this.gameObject.transform.parent = null;
		_instance = this;
		DontDestroyOnLoad(this.gameObject);
		BundlesHandler._initialized = true;
	}
	
	public static BundlesHandler Instance
	{
		get
		{
			if (_instance == null) {
				GameObject prefab = new GameObject("BundlesHandler");
				_instance = prefab.AddComponent<BundlesHandler>();
			}
			return _instance;
		}
	}
}
