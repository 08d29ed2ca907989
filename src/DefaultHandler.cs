/*
 * Base class for the purchase handlers, holding shared reward-key strings, a lazily fetched Player
 * and RewardPlayer, which maps a Consumable to the matching Player change. Package lookups are
 * forwarded to PackagesManager.
 */
using UnityEngine;
using pririto.storage;

public class DefaultHandler : MonoBehaviour
{
	public DefaultHandler()
	{
	}
	
	public const string CREDITS = "credits";
	public const string POWERUPS = "powerups";
	public const string KEYS = "keys";
	public const string EGGS = "eggs";
	public const string POWERSPINS = "powerspin";
	public const string COUPONS = "coupon";
	public const string BUNDLES = "bundle";
	public const string SPECIAL = "special";
	public const string FREECARDS = "freecards";
	public const string SUBSCRIPTION = "subscription";
	public const string SALE = "sale";
	public const string CHEST = "chest";
	
	public const string COUPON_FIRST_TIME = "first_time";
	public const string COUPON_BOGO = "bogo";
	public const string COUPON_DISCOUNT = "discount";
	public const string COUPON_BONUS = "bonus";
	public const string COUPON_SPECIAL = "special";
	
	private Player player;
	
	/// <summary>
	/// Caches App.Player on the first non-null read; while App.Player is null, every access tries
	/// again.
	/// </summary>
	protected Player Player
	{
		get
		{
			if(this.player == null)
			{
				this.player = App.Player;
			}
			
			return this.player;
		}
	}
	
	/// <summary>
	/// Types without a case, such as bundles or special, change nothing. Eggs are added one call
	/// per unit, so an amount of zero or less adds none.
	/// </summary>
	protected void RewardPlayer(Consumable theType, int amount)
	{
		switch(theType)
		{
			case Consumable.credits:
				this.Player.AddCredits(amount);
				break;
			case Consumable.keys:
				this.Player.Properties.keys += amount;
				break;
			case Consumable.powerups:
				this.Player.Properties.PurchasedPowerups(amount);
				break;
			case Consumable.eggs:
				for(int i = 0; i < amount; i++)
				{
					this.Player.Properties.AddEgg();
				}
				break;
			case Consumable.freecards:
				this.Player.Properties.freeCards += amount;
				break;
		}
	}

	/// <summary>
	/// Credits keep the decimal amount. Every other type is cast to int, which drops the fraction
	/// toward zero, so 2.9 keys become 2.
	/// </summary>
	protected void RewardPlayer(Consumable theType, decimal amount)
	{
		switch(theType)
		{
			case Consumable.credits:
                {
                    this.Player.AddCredits(amount);
                    break;
                }
			default:
				this.RewardPlayer(theType, (int)amount);
				break;
		}
	}

	protected int GetTotalAmountByPackage(JsonDictionary packageDictionary, string packageType)
	{
		return PackagesManager.GetTotalAmountByPackage(packageDictionary, packageType);
	}
	
	protected JsonDictionary GetPackage(string id)
	{
		return PackagesManager.GetPackageById(id);
	}
}
