using UnityEngine;
using System;
using System.Collections.Generic;

public class StoreTabContents : MonoBehaviour
{
    public StoreItemButton[] buttons;

    private Consumable tabType;

    public void Setup(string consumeableString)
    {
        Setup((Consumable)Enum.Parse(typeof(Consumable), consumeableString));
    }

    public void Setup(Consumable consumable)
    {
        tabType = consumable;
        List<PurchaseModel> packages = StoreController.GetDisplayPurchases(consumable, buttons.Length, PackagePreference.LAST_PURCHASE);
        
        if (consumable == Consumable.credits && StoreController.ShouldShowFreeItem)
        {
            // replace the last package
            packages.RemoveAt(packages.Count - 1);
            packages.Add(StoreController.Instance.GetFreeNewUserPackage());
        }

        for (int i = 0; i < packages.Count; ++i)
        {
            PurchaseModel p = packages[i];
            // Setup each button
            NGUITools.SetActive(buttons[i].gameObject, true);
            buttons[i].Setup(packages[i]);
        }

        // if the displayed packages are less than the display or less than desired amount, hide them.
        if (packages.Count < buttons.Length)
        {
            for (var i = 0; i < buttons.Length; i++)
            {
                // Dont use buttons that we cant display
                if (i >= (packages.Count - 1) && i != (buttons.Length - 1))
                    NGUITools.SetActive(buttons[i].gameObject, false);
            }
        }

        //Set the last package to be the best package of them all:
        buttons[buttons.Length - 1].Setup(packages[packages.Count - 1]);
    }

    public void Refresh()
    {
        Setup(tabType);
    }

}
