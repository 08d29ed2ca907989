using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// Manages the scaled upsell/display view.  This will display the 
/// package id passed in by the object activating it.
/// </summary>
public class ScaledUpsell : MonoBehaviour 
{
	[SerializeField]
	private StoreItemButton buttonPrefab;

	[SerializeField]
	private int numberOfButtonsToDisplay = 3;


	[SerializeField]
	private UIGrid displayNode;

	[SerializeField]
	private Consumable consumableType;

	[SerializeField]
	private PackagePreference upsellTargetPreference;

	[SerializeField]
	private List<StoreItemButton> actualButtons = new List<StoreItemButton>();

	[SerializeField]
	private bool isIndependentWindow = false;

	[SerializeField]
	private PackageOrder OrderButtonsBy = PackageOrder.PRICE;


	public event EventHandler PurchaseClicked;


	private void OnEnable()
	{
		if (this.actualButtons.Count <= 0)
		{
			this.CreateButtons();
		}

		this.PopulateButtons();
	}


	/// <summary>
	/// Creates the selected number of store item buttons and adds them to the display grid.
	/// </summary>
	private void CreateButtons()
	{
		for (int i = 0; i < this.numberOfButtonsToDisplay; i++)
		{
			GameObject storeButton = NGUITools.AddChild(this.displayNode.gameObject, this.buttonPrefab.gameObject);
			this.actualButtons.Add(storeButton.GetComponent<StoreItemButton>());
			UIEventListener.Get(storeButton).onClick += this.StoreItemButtonClicked;
		}

		this.displayNode.Reposition(false);
	}

	/// <summary>
	/// Populates the buttons which are created in the created button loader.  The desire was to create a large
	/// scale list but that was not possible without iteratively checking the Store Controller for updates which
	/// would still leave the potential for system crashes if the user enables the window before the store
	/// controller has been able to load/configure it's items.
	/// </summary>
	private void PopulateButtons()
	{
        List<PurchaseModel> iapPackages = StoreController.GetDisplayPurchases(this.consumableType, this.numberOfButtonsToDisplay, this.upsellTargetPreference);
		if (OrderButtonsBy == PackageOrder.PRICE)
		{
			iapPackages = iapPackages.OrderBy(p => p.SalePrice).ToList();
		}


		for (int i = 0; i < this.numberOfButtonsToDisplay; i++)
		{
			this.actualButtons[i].Setup(iapPackages[i]);
		}
	}

	/// <summary>
	/// When the button is clicked, we are going to pass the data to the click manager to let the system know 
	/// we want to make this purchase.
	/// </summary>
	private void StoreItemButtonClicked(GameObject sender)
	{
		this.RaisePurchaseClicked();
		if (this.isIndependentWindow)
		{
			NGUITools.SetActive(this.gameObject, false);
		}
	}

	private void RaisePurchaseClicked()
	{
		EventHandler handler = this.PurchaseClicked;
		if (handler != null)
		{
			handler(this, EventArgs.Empty);
		}
	}
}
