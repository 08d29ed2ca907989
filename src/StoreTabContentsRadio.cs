/*
 * Builds a row of radio buttons for one currency tab and buys the selected package. Awake creates
 * a fixed pool of buttons. Setup fills them with display packages sorted from most to least
 * expensive, hides the unused ones and picks a default selection. Selection changes update the VIP
 * preview. BuyClicked records that the purchase came from this tab, and DidUserPurchaseDefault
 * later uses that record to check whether the default package was the one bought.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class StoreTabContentsRadio : MonoBehaviour
{
    public GameObject buyButton;
   
    public int numButtonsToMake = 6;
    public GameObject RadioButtonPrefab;
    public UIGrid RadioButtonGrid;

    public Consumable TabType;

    private StoreTabContentsRadioButton defaultSelectedButton;

    /// <summary>
    /// Minus one means nothing has been selected yet. BuyClicked ignores clicks while it is minus
    /// one.
    /// </summary>
    private int selectedIndex = -1;

    private bool buyClickedHereLast = false;

    /// <summary>
    /// Holds only the buttons currently in use. Setup rebuilds it from allRadioButtons, which
    /// always keeps the full pool.
    /// </summary>
    protected List<StoreTabContentsRadioButton> radioButtons = new List<StoreTabContentsRadioButton>();

    private List<StoreTabContentsRadioButton> allRadioButtons = new List<StoreTabContentsRadioButton>();

    private void Awake()
    {
        for (int i = 0; i < numButtonsToMake; i++)
        {
            GameObject temp = NGUITools.AddChild(RadioButtonGrid.gameObject, RadioButtonPrefab);
            StoreTabContentsRadioButton comp = temp.GetComponent<StoreTabContentsRadioButton>();
            radioButtons.Add(comp);
            allRadioButtons.Add(comp);
        }
        // Called once after every child is added, so the grid lays out the whole pool at the same
        // time.
        RadioButtonGrid.Reposition();
        UIEventListener.Get(buyButton).onClick += BuyClicked;
    }

    public void Selected(StoreTabContentsRadioButton button)
    {
        int prevIndex = this.selectedIndex;

        // find this :D
        for (int i = 0; i < this.radioButtons.Count; ++i)
        {
            if (button == this.radioButtons[i])
            {
                this.selectedIndex = i;
                break;
            }
        }

        // The preview updates only when the selection moves from one button to another, not on the
        // first selection out of minus one.
        if (prevIndex != this.selectedIndex && prevIndex != -1)
        {
            //This will update the Clubs bonus preview
            VipPreviewer.NewPackSelected(button.Package);
        }
    }

    public void BuyClicked(GameObject sender = null)
    {
        if (selectedIndex < 0) return;
        buyClickedHereLast = true;
        // Only the package id and a 1 or 0 flag for whether the chosen button is the default are
        // sent to App.Purchases.
        PurchaseModel packageToPurchase = new PurchaseModel();
        packageToPurchase.Id = radioButtons[selectedIndex].packageId;
        packageToPurchase.DefaultPackage = radioButtons[selectedIndex].IsDefault? 1 : 0;
        App.Purchases.Purchase(packageToPurchase);
    }
    #region PUBLIC METHODS

    public void Setup(Consumable consumable)
    {
        this.TabType = consumable;
        this.buyClickedHereLast = false;

        List<PurchaseModel> packages = StoreController.GetDisplayPurchases(consumable, this.numButtonsToMake, PackagePreference.LAST_PURCHASE);
        // The comparison returns -1 when x is more expensive, so prices run from high to low; for
        // example, 9.99, 49.99 and 19.99 become 49.99, 19.99 and 9.99.
        packages.Sort(new Comparison<PurchaseModel>( (x, y) => (x.SalePrice > y.SalePrice) ? -1 : 1 ) );

        // Restores buttons that were trimmed by the previous Setup before reassigning packages.
        radioButtons = new List<StoreTabContentsRadioButton>(allRadioButtons);

        // best value package needs to be the last one (reading from right to left)
        radioButtons[0].IsBestValue = true; 

        for (int i = 0; i < packages.Count; i++)
        {
            // Setup each button
            NGUITools.SetActive(radioButtons[i].gameObject, true);
            radioButtons[i].Setup(packages[i], this);
        }


        // mark unused ones as inactive
        while (packages.Count < radioButtons.Count)
        {
            int i = radioButtons.Count - 1;
            NGUITools.SetActive(radioButtons[i].gameObject, false);
            radioButtons.RemoveAt(i);
        }

        EstablishDefaultSelection();
    }

    void EstablishDefaultSelection()
    {
        // clear default settings
        for (int i = 0; i < this.radioButtons.Count; ++i)
        {
            this.radioButtons[i].SelectedAsDefault(false);
        }

        // A player with no purchases, or whose last purchase was under 19.99, gets the most
        // popular package as the default.
        if (App.Player.TotalPurchase <= 0 || App.Player.LastPurchasePrice < 19.99f)
        {
            // show the most popular package
            this.defaultSelectedButton = this.radioButtons.FirstOrDefault(r => r.IsMostPopular);
        }
        else if (this.radioButtons.Exists(r => r.Package.SalePrice >= App.Player.LastPurchasePrice))
        {
            // Because the list runs from high to low price, the last match is the cheapest package
            // priced at or above the last purchase; with prices 99.99, 49.99, 19.99 and a last
            // price of 29.99, 49.99 is chosen.
            this.defaultSelectedButton = this.radioButtons.LastOrDefault(r => r.Package.SalePrice >= App.Player.LastPurchasePrice);
        }
        else
        {
            // use original default logic
            this.defaultSelectedButton = this.radioButtons.FirstOrDefault(r => r.IsMostPopular);
        }

        // If no button is most popular, no default is set, because every flag was cleared above.
        if (this.defaultSelectedButton != null)
        {
            this.defaultSelectedButton.SelectedAsDefault(true);
        }

    }

    public void Refresh()
    {
        Setup(this.TabType);
    }

    public bool DidUserPurchaseFromHere()
    {
        return buyClickedHereLast;
    }

    public bool DidUserPurchaseDefault(string sku)
    {
        // Returns false unless Buy was pressed on this tab since the last Setup.
        if (!buyClickedHereLast)
        {
            return false;
        }

        // make sure its the same type as ourselves
        Consumable type = PurchasesHandler.DeterminePackageType(sku);
        // A sku belonging to another currency tab cannot count as this tab's default.
        if (type != this.TabType)
        {
            return false;
        }

        // by the time we reach here, we're pretty sure its a purchase button press
        // so if this was the "default" button, we can consider it a won-over hustled purchase
        string id = sku;
        for (int i = 0; i < this.radioButtons.Count; ++i)
        {
            if (this.radioButtons[i].IsDefault && this.radioButtons[i].packageId == id)
            {
                return true;
            }
        }
        return false;
    }
   

    #endregion

    #region SPECIAL MODE

    /// <summary>
    /// The index is into the buttons currently in use, so it must be below the number of packages
    /// shown.
    /// </summary>
    public void TagAsMultiplierUnlock(int index)
    {
        radioButtons[index].IsMultiplierWheel = true;
        radioButtons[index].SelectedAsDefault(true);
        radioButtons[index].UpdateDisplay();
    }

    public void ClearSpecialMode()
    {
        // Only the buttons in use are reset; buttons trimmed by Setup keep whatever flag they had.
        foreach (StoreTabContentsRadioButton btn in radioButtons)
        {
            btn.IsMultiplierWheel= false;
            btn.UpdateDisplay();
        }
    }
    #endregion
}
