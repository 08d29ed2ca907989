using pririto.common;
using pririto.storage;
using pririto.threading;
using P31RestKit;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Store Controller handles all Purchases.
/// </summary>
public class StoreController : MonoSingleton<StoreController>
{
    public const string FREE_PACKAGE_ID = "FREE_PACKAGE_1";

    [SerializeField, TooltipAttribute("Turn on extended debug log information, and enable the many hotkeys (Q W E R T Y U I O P)")]
    protected bool debug = false;

    #region Debug flags

    public static bool LogDebug
    {
        get
        {
            return false;
        }
    }
    public static bool ShouldShowFreeItem
    {
        get
        {
            return false;
        }
    }
    #endregion

    #region Instance

    public static StoreController GetInstance()
    {
        if (MonoSingletonSelfGenerating<StoreRootOnDemand>.Instance == null)
        {
            Debug.LogError("Failed to instantiate Store. :(");
        }

        return StoreController.Instance;
    }

    #endregion

    public static void UpdateStore()
    {
        if (StoreViewUI.GetInstance() != null)
        {
            StoreViewUI.GetInstance().RefreshTabs();
        }
    }

    #region Macro Experience -- whenever you want

    /// <summary>
    /// Show the buy window using the tab preferred in tab parameter
    /// </summary>
    /// <param name="tab">
    /// Defaults to Consumable.credits.
    /// </param>
    public void ShowBuyWindow(Consumable tab = Consumable.credits, string specialMode = "none")
    {
        StoreViewUI.GetInstance().specialMode = specialMode;
        StoreViewUI.GetInstance().OpenStore(tab);
    }

    private bool ShowCouponAfterOOC = false;
    private bool ShowBuyWindowAfterOOC = false;

    /// <summary>
    /// Show the Out of Credits Window that will prompt the user to purchase
    /// </summary>
    public void ShowOutOfCreditsMessage(bool showCouponAfter = false, bool showBuyWindowAfter = false)
    {
        StoreViewUI.GetInstance().ShowOutOfCredits();
        ShowBuyWindowAfterOOC = showBuyWindowAfter;
    }

    public void ResumeAfterOutOfCredits()
    {
        if (ShowBuyWindowAfterOOC)
        {
            ShowBuyWindow();
        }
        ShowBuyWindowAfterOOC = false;
    }

    private static float minimumPreferredPurchase = 19.99f; // if you have purchased before, this is our threshold.

    /// <summary>
    /// Generic method to display a prompt with some text.
    ///  </summary>
    public void ShowNotification(string message, PromptType prompt = PromptType.OK, bool messageIsLocalizationKey = false)
    {
        StoreViewUI.GetInstance().ShowNotification(message, prompt, messageIsLocalizationKey);
    }

    public void ShowVipWindow()
    {
        StoreViewUI.GetInstance().ShowVipWindow();
    }
    #endregion

    /// <summary>
    /// Called when the purchase of a specific object from the catalog has failed.
    /// </summary>
    /// <param name="p">
    /// The purchase object from server
    /// </param>
    public static void HandlePurchaseFailed(NativePurchase p)
    {
        StoreViewUI.GetInstance().ShowPurchaseFailed();
    }

    public static void HandlePurchased(PurchaseModel p)
    {
        GetInstance().DoHandlePurchase(p);
    }

    private IEnumerator WaitAndDoHandlePurchase(PurchaseModel p)
    {
        yield return new WaitForSeconds(1.0f);
        DoHandlePurchase(p);
    }

    private void DoHandlePurchase(PurchaseModel p)
    {
        StoreViewUI.GetInstance().RefreshTabs();

        NotifyPurchaseCompleted();

        //Display Store Receipts
        DisplayReceipts(p);
    }

    private void NotifyPurchaseCompleted()
    {
        NotificationCenter.DefaultCenter.PostNotification(GetInstance(), "OnPurchaseCompleted");
    }

    public static PurchaseModel FindLastPurchase()
    {
        string maxPackageId = App.Player.MaxItemPurchased;

        if ( maxPackageId == " " ) return null;

        JsonDictionary packageDict = PackagesManager.GetPackageById(maxPackageId);

        if ( packageDict != null) return new PurchaseModel(packageDict);

        return null;
    }
    #region The Free package

    public PurchaseModel GetFreeNewUserPackage()
    {
        //Use this package and replace the data.
        PurchaseModel p = StoreController.TranslatePackages(Consumable.credits)[0];
        p.SalePrice = 0; //Let's make it free
        p.Id = FREE_PACKAGE_ID;
        return p;
    }

    /// <summary>
    /// Give away their first purchase free and flag it so they cannot use it again.
    /// </summary>
    public void RedeemFreePackage( PurchaseModel freebie)
    {
        App.Player.AddCredits(freebie.Credits);

        PlayerPrefs.SetInt("player_got_free_item", 1);
        PlayerPrefs.Save();

        ScratchCardHandler.Instance.ProcessPurchase(ref freebie);
        DisplayReceipts(freebie);
        ServerHandler.Instance.RequestDataFlush();

        UpdateStore();
    }
    #endregion

    #region Common public API for Getting store items for UI

    /// <summary>
    /// The Display Packages need to be pre-sorted by views sorted into order
    /// </summary>
    /// <param name="con"></param>
    /// <param name="numPackagesToGet"></param>
    /// <param name="preference"></param>
    /// <returns></returns>
    public static List<PurchaseModel> GetDisplayPurchases(Consumable con, int numPackagesToGet, PackagePreference preference = PackagePreference.LAST_PURCHASE)
    {
        List<PurchaseModel> packages = TranslatePackages(con);
        List<PurchaseModel> returnPackageSet = new List<PurchaseModel>();

        switch (preference)
        {
            case PackagePreference.LAST_PURCHASE:
                // based on the users last purchased package, how much should we preset as highest item
                returnPackageSet = PullNearestPackagesFromList(packages, Mathf.Max(App.Player.LastPurchasePrice, minimumPreferredPurchase), numPackagesToGet);
                break;
        }



        if (LogDebug)
        {
            string str = string.Format("GetDisplayPackages({0}, {1}, {2}) returning [", con, numPackagesToGet, preference);
            foreach (PurchaseModel p in returnPackageSet)
            {
                str += p.ToString();
            }
            str += "]";
        }

        return returnPackageSet;
    }

    #endregion

    #region Package Getters
    public static PurchaseModel GetNearestPackageToAmount(int credits)
    {
        List<PurchaseModel> packageCollection = TranslatePackages(Consumable.credits);
        PurchaseModel closest = packageCollection.FirstOrDefault(p => p.Credits >= credits);

        // there is no package that can accommodate so we return the highest
        if (closest == null)
        {
            closest = packageCollection.Aggregate((x, y) => Math.Abs(x.Credits  - credits) < Math.Abs(y.Credits  - credits) ? x : y);
        }

        return closest;
    }

    public static PurchaseModel GetTargetPackageToPrice(Consumable consumable, float priceTarget)
    {
        List<PurchaseModel> packageCollection = TranslatePackages(consumable);

        foreach (PurchaseModel p in packageCollection)
        {
            if (p.TargetSalePrice != 0 && priceTarget < p.TargetSalePrice)
            {
                return p;
            }
        }

        return packageCollection[packageCollection.Count - 1];
    }

    public static float[] GetAvailablePricePoints(Consumable consumable)
    {
        List<PurchaseModel> packageCollection = TranslatePackages(consumable);

        List<float> pricePoints = new List<float>();

        foreach (PurchaseModel p in packageCollection)
        {
            if (p.SalePrice > 0)
            {
                pricePoints.Add(p.SalePrice);
            }
        }

        return pricePoints.ToArray();
    }

    public static List<PurchaseModel> GetNearestPackagesToPrice(Consumable consumable, float priceTarget, int numToReturn)
    {
        List<PurchaseModel> packageCollection = TranslatePackages(consumable);

        return PullNearestPackagesFromList(packageCollection, priceTarget, numToReturn);
    }


    /// <summary>
    /// Pulls a number of packages from a list starting which packageCollection contains the first object that is greater than the price target.
    /// </summary>
    /// <param name="packageCollection"></param>
    /// <param name="priceTarget"></param>
    /// <param name="numToDisplay"></param>
    /// <returns></returns>
    static List<PurchaseModel> PullNearestPackagesFromList(List<PurchaseModel> packageCollection, float priceTarget, int numToDisplay, bool preferredIsCheapestPackage = false)
    {
        //Find the package that is the lowest and greater than the price 
        PurchaseModel actual = packageCollection.FirstOrDefault<PurchaseModel>(p => p.SalePrice >= priceTarget);

        // there is no package that can accommodate so we return the highest
        if (actual == null )
        {
            actual = packageCollection.Aggregate((x, y) => Mathf.Abs(x.SalePrice - priceTarget) < Mathf.Abs(y.SalePrice - priceTarget) ? x : y);
        }

        //Now we determine size of the list, and as much as one can surround the display package.
        int centerIndex = packageCollection.IndexOf(actual);
        int startIndex = centerIndex + (numToDisplay / 2);
        int endIndex = centerIndex - (numToDisplay / 2);

        //Allow for the passing in of shifting the prefered package to the left
        if( preferredIsCheapestPackage)
        {
            startIndex = centerIndex + (numToDisplay);
            endIndex = centerIndex;
        }

        //Prevent Index out of bounds.
        if (numToDisplay < packageCollection.Count)
        {
            //Should reduce both since we only want the range to be packageCollection.Length;
            while (endIndex < 0)
            {
                endIndex++;
                startIndex++;
            }
            while (endIndex + numToDisplay > packageCollection.Count)
            {
                endIndex--;
                startIndex--;
            }

            List<PurchaseModel> retList = packageCollection.GetRange(endIndex, numToDisplay);

            //Make sure the prefered package is the last package in the list.
            if (retList.Contains(actual))
            {
                retList.RemoveAt(retList.IndexOf(actual));
                retList.Add(actual);
            }

            return retList;
        }

        return packageCollection;
    }
    #endregion

    #region Tasty Cake Glazed Receipts

    protected void DisplayReceipts(PurchaseModel purchased)
    {
        StoreViewUI.GetInstance().ShowReceipts(purchased);

        if (purchased.ClubsApplied)
        {
            StoreViewUI.GetInstance().ShowClubPointsGained(purchased.ClubsContribution);
        }

        StoreViewUI.GetInstance().ShowVipStatusWindow(purchased);

        if (purchased.ScratchCardAmount > 0)
        {
            StoreViewUI.GetInstance().ShowScratchCard(purchased, purchased.TypeOfScratchcard);
        }

    }
    #endregion

    #region Packages
    public static List<PurchaseModel> TranslatePackages(Consumable c)
    {
        IList packages = PackagesManager.GetPackages( c.ToString() );

        List<PurchaseModel> packageModel = new List<PurchaseModel>();
        foreach( JsonDictionary d in packages )
        {
            PurchaseModel p = new PurchaseModel(d);
            packageModel.Add(p);
        }
        return packageModel;
    }
    #endregion
}
