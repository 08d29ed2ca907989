/*
 * ScriptableObject asset holding the store's currency theme and product IDs. Package, coupon, sale
 * and subscription IDs are kept in separate serialized fields and merged on demand into
 * PurchasePackages.
 */
using System.Collections.Generic;

using UnityEngine;

public class StoreConfig : ScriptableObject
{
	[SerializeField]
	public GameCurrencyTheme CurrencyTheme;
	
	private string[] _combinedPurchasePackages;
	public string[] PurchasePackages
	{
		get
		{
			// The list is built in this order: packages, coupons, sales, then the subscription.
			// For example, 2 packages give 2 + 19 + 9 + 1 = 31 entries. The result is never
			// shorter than one, so it is built only on the first read and later edits to the
			// arrays are not seen. purchasePackages must be non-null here, because the List
			// constructor throws on null.
			if (_combinedPurchasePackages == null || _combinedPurchasePackages.Length <= 0)
			{
				//Since we want to combine these arrays, our only option is a List, which we can then convert back into an array
				var combined = new List<string>(purchasePackages);
				combined.AddRange(couponIds);
				combined.AddRange(salesIds);
				combined.Add(subscription);
				_combinedPurchasePackages = combined.ToArray();
			}
			return _combinedPurchasePackages;
		}
	}
	public Consumable[] availablePurchases = new Consumable[1];

	//Turning on and off coupons
	public bool awardsCoupons = true;

    [SerializeField]
	public string[] couponIds = new string[] {
		"slots_first_time_coupon1",
		"slots_first_time_coupon2",
		"slots_first_time_coupon3",
		"slots_bogo_coupon2",
		"slots_bogo_coupon3",
		"slots_bogo_coupon4",
		"slots_bogo_coupon5",
		"slots_bogo_coupon6",
		"slots_bonus_coupon2",
		"slots_bonus_coupon3",
		"slots_bonus_coupon4",
		"slots_bonus_coupon5",
		"slots_bonus_coupon6",
		"slots_discount_coupon2",
		"slots_discount_coupon3",
		"slots_discount_coupon4",
		"slots_discount_coupon5",
		"slots_discount_coupon6",
		"slots_special_coupon1",
	};

	[SerializeField]
	public string[] salesIds = new string[] {
		"slots_sale1",
		"slots_sale2",
		"slots_sale3",
		"slots_sale4",
		"slots_sale5",
		"slots_sale6",
		"slots_sale7",
		"slots_sale8",
		"slots_sale9",
	};

	[SerializeField]
	public string[] purchasePackages;

	//Just set this in inspector so that we can rely on the store to pull product names from itunes
	[SerializeField]
	public string subscription = "slots_romance_subscription1";

	//Whether or not subscriptions are currently enabled
	[SerializeField]
	public bool SubscriptionsEnabled = false;

	/// <summary>
	/// Returns the live array rather than a copy, so writes by callers change this config.
	/// </summary>
	public string[] GetCouponIds()
	{
		return couponIds;
	}

	/// <summary>
	/// Also returns the live array, so changes here reach the same sales IDs used elsewhere in this
	/// asset.
	/// </summary>
	public string[] GetSalesIds()
	{
		return salesIds;
	}
}
