/*
 * Fills one store button from a PurchaseModel: regular and sale prices, the sale marker, the
 * object name, and either a single item display or up to four bundle slots. DisplayFree swaps the
 * price view for the free view when the package id marks the free package. ClickedItem uses the
 * model and id saved by Setup, so Setup must run before any click.
 */
using UnityEngine;

public class StoreItemButton : MonoBehaviour
{
	public enum IconSize
	{
		Default,
		Small,
		Large,
	};
	
	public IconSize iconSize;
	
	public ItemDisplay itemDisplay;
	
	public	UICenterableGrid	bundleItemGrid;
	
	public	Transform	bundleItemRoot;
	/// <summary>
	/// Slots are used by fixed index: 0 credits, 1 keys, 2 powerups, 3 eggs, so bundles need at
	/// least four entries.
	/// </summary>
	public	ItemDisplay[]	bundleItemDisplay;
	
	public UILabel costLabel;
	public UILabel regLabel;
	public UILabel regPriceLabel;
	public Transform saleDisplayRoot;
	public UILabel saleLabel;
	public UILabel salePriceLabel;
	public UICheckbox selectedBox;

	public bool isFreeItem= false;
	public GameObject	freeDisplay;
	public GameObject	priceAndSale;
	
	private string	packageId = string.Empty;
	private string	textureName;
	private Consumable consumableType;	
	private PurchaseModel purchaseItem;
	
	public void Setup(PurchaseModel purchase)
	{
		purchaseItem = purchase;
		packageId = purchase.Id;
		consumableType = purchase.PurchaseType;

		// The dollar sign is a literal in this custom format, so 4.99 becomes "$4.99" and 1234.5
		// becomes "$1,234.50".
		string priceFormat = "$#,##0.00";
		regPriceLabel.text = purchase.FalsePrice.ToString(priceFormat);
		salePriceLabel.text = purchase.SalePrice.ToString(priceFormat);

		// The sale display is shown only while the package is on sale.
		NGUITools.SetActive (this.saleDisplayRoot.gameObject, purchase.IsSale);

		var iconAppend = string.Empty;
		if (this.iconSize != IconSize.Default)
		{
			// Small gives "_small" and Large gives "_large"; Default leaves the suffix empty.
			iconAppend = "_" + this.iconSize.ToString().ToLower();
		}
		
		// For example, a credits package of some scale is renamed "store_item_credits_" followed
		// by that scale.
		this.name = "store_item_" + purchase.PurchaseType + "_" + purchase.PurchaseScale;
		
		if (consumableType != Consumable.bundles)
		{
			NGUITools.SetActive(bundleItemRoot.gameObject, false);
			
			itemDisplay.SetSprite(this.consumableType, purchase.PurchaseScale);
			// Each later positive count replaces the value set before it, so the label shows the
			// last nonzero among credits, keys, powerups and eggs; 500 credits with 3 keys shows
			// "3".
			itemDisplay.SetValue(purchase.Credits.ToString(Game.numberFormat));
			if (purchase.Keys > 0)
			{
				itemDisplay.SetValue(purchase.Keys.ToString(Game.numberFormat));
			}
			
			if (purchase.Powerups > 0)
			{
				itemDisplay.SetValue(purchase.Powerups.ToString(Game.numberFormat));
			}
			
			if (purchase.Eggs > 0)
			{
				itemDisplay.SetValue (purchase.Eggs.ToString (Game.numberFormat));
			}
		}
		else if (consumableType == Consumable.bundles)
		{
			NGUITools.SetActive(bundleItemRoot.gameObject, true);
			NGUITools.SetActive(itemDisplay.gameObject, false);
			
			if (purchase.Credits > 0)
			{
				// Zero counts hide their slot, so a bundle with only credits and eggs shows slots
				// 0 and 3.
				bundleItemDisplay[0].Show();
				bundleItemDisplay[0].SetValue(purchase.Credits.ToString(Game.numberFormat));
				bundleItemDisplay[0].SetSprite(Consumable.credits, purchase.PurchaseScale);
			}
			else
			{
				bundleItemDisplay[0].Hide();
				
			}
			
			if (purchase.Keys > 0)
			{
				bundleItemDisplay[1].Show();
				bundleItemDisplay[1].SetValue(purchase.Keys.ToString(Game.numberFormat));
				bundleItemDisplay[1].SetSprite(Consumable.keys, purchase.PurchaseScale);
			}
			else
			{
				bundleItemDisplay[1].Hide();
			}
			
			if (purchase.Powerups > 0)
			{
				bundleItemDisplay[2].Show();
				bundleItemDisplay[2].SetValue(purchase.Powerups.ToString(Game.numberFormat));
				bundleItemDisplay[2].SetSprite(Consumable.powerups, purchase.PurchaseScale);
			}
			else
			{
				bundleItemDisplay[2].Hide();
			}

			if (purchase.Eggs > 0)
			{
				bundleItemDisplay[3].Show ();
				bundleItemDisplay[3].SetValue (purchase.Eggs.ToString(Game.numberFormat));
				bundleItemDisplay[3].SetSprite (Consumable.eggs, purchase.PurchaseScale);
			}
			else
			{
				bundleItemDisplay[3].Hide();
			}
			
			// Repositions the grid after the slots are shown or hidden.
			bundleItemGrid.Reposition();
		}
		
		// The same literal id picks the redeem path in ClickedItem.
		DisplayFree(purchase.Id == "FREE_PACKAGE_1");
	}

	void DisplayFree(bool isFree)
	{
		this.isFreeItem = isFree;
		// Both views are optional, so a prefab without them still works with the free flag.
		if(null != this.priceAndSale)
		{
			NGUITools.SetActive(this.priceAndSale,!isFree);
		}
		if(null != this.freeDisplay)
		{
			NGUITools.SetActive(this.freeDisplay,isFree);
		}
	}

	private void ClickedItem()
	{
		// The free package is redeemed through StoreController, and every other package is bought
		// through App.Purchases by the packageId saved in Setup.
		if (purchaseItem.Id == "FREE_PACKAGE_1")
		{
			StoreController.Instance.RedeemFreePackage(purchaseItem);
		}
		else
		{
			Debug.LogWarning("CLICKED ITEM " + this.gameObject.name + ". Purchasing " + purchaseItem.ToString() + " ...");
			App.Purchases.Purchase(this.packageId);
		}
		
	}
	
	public string GetCurrencyTextureName()
	{
		return textureName;
	}
}
