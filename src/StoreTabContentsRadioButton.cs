/*
 * Shows one selectable store package inside a radio-style tab and reports when it gets picked.
 * Setup must run first: it stores the package and the owning StoreTabContentsRadio, joins the
 * checkbox to that owner's group, then fills the labels through UpdateDisplay. Checking the box,
 * or SelectedAsDefault, goes through ClickedItem, which plays the check tween and tells the owner
 * through Selected.
 */
using UnityEngine;

public class StoreTabContentsRadioButton : MonoBehaviour
{
	private PurchaseModel package;

	public PurchaseModel Package{
		get{
			return package;
		}
	}

	public string packageId
	{
		get{
			return package.Id;
		}
	}

	/// <summary>
	/// This comes from the sale price and not from a stored flag, so the tag follows whatever price
	/// the package carries.
	/// </summary>
	public bool IsMostPopular{
		get{
			return package.SalePrice == 19.99f;
		}
	}

	public bool IsBestValue;
	public bool IsMultiplierWheel;

	[SerializeField]
	private UILabel initialValueLabel;
	[SerializeField]
	private UILabel purchasePercentLabel;
	[SerializeField]
	private UILabel finalValueLabel;
	[SerializeField]
	private UILabel priceLabel;
	[SerializeField]
	private GameObject specialTagDisplay;
	[SerializeField]
	private UILabel specialTagLabel;

	[SerializeField]
	private ItemDisplay itemDisplay;
	[SerializeField]
	private UITweener checkGraphicTween;
	
	[SerializeField]
	private UICheckbox buttonCheckbox;
	private StoreTabContentsRadio radioOwner;

	private bool isDefault;
	public bool IsDefault{
		get{
			return isDefault;
		}
	}

	/// <summary>
	/// The tween plays for both states, but only checking notifies the owner, so unchecking is
	/// silent to the radio group.
	/// </summary>
	public void ClickedItem(bool isChecked)
	{
		checkGraphicTween.Play(isChecked);

		if(isChecked){
			radioOwner.Selected(this);
		}
	}


	/// <summary>
	/// This calls ClickedItem itself so the tween and the owner notification follow the new default
	/// state.
	/// </summary>
	public void SelectedAsDefault(bool isSelected){
		isDefault = isSelected;
		buttonCheckbox.isChecked = isSelected;
		ClickedItem(isSelected);
	}

	public void Setup(PurchaseModel package, StoreTabContentsRadio radioOwner)
	{
		// Giving every button the same root groups them as one radio set under the owner.
		buttonCheckbox.radioButtonRoot = radioOwner.transform;
		this.radioOwner = radioOwner;
		this.package = package;

		UpdateDisplay();
	}

	private void UpdateName(){
		string defaultString = isDefault ? " (Default)" : string.Empty;
		name = "STCRadioButton_"+package.Id + defaultString;
	}
	
	public void UpdateDisplay(int vipLevel = 0)
	{

		// The percent and final-value labels appear only when this package's purchase type is in
		// the VIP bonus list.
		bool hasVipBonus = VipHandler.AppliedVipPurchaseTypes.Contains(package.PurchaseType);
		
		NGUITools.SetActive(purchasePercentLabel.gameObject, hasVipBonus);
		NGUITools.SetActive(finalValueLabel.gameObject, hasVipBonus);

		float vipPercent = VipHandler.Instance.GetPurchasePercentByLevel();
		decimal initialAmount = package.Amount;
		// The amount is cast to int before the bonus lookup, and the bonus is zero without VIP.
		decimal vipBonus = hasVipBonus ? VipHandler.Instance.GetAdditionalAmountByAmount( (int)initialAmount ) : 0;
		float salePrice = package.SalePrice;

		// For example, 12500 prints as "12,500".
		initialValueLabel.text = initialAmount.ToString("##,##0");
		// For example, a percent of 0.25 prints as "+ 25% =".
		purchasePercentLabel.text = string.Format("+ {0}% =",(vipPercent*100f).ToString());
		finalValueLabel.text = (initialAmount + vipBonus).ToString("##,##0");
		priceLabel.text = salePrice.ToString("$#0.00");
		NGUITools.SetActive(specialTagDisplay, IsMostPopular || IsBestValue);

		// Most Popular wins when both tags apply.
		if(IsMostPopular){
			specialTagLabel.text = Localization.Localize("store_most_popular", "Most\nPopular");
		}
		else if(IsBestValue){
			specialTagLabel.text = Localization.Localize("store_best_value", "Best\nValue");
		}

		itemDisplay.SetSprite(radioOwner.TabType, package.PurchaseScale);
	}
}
