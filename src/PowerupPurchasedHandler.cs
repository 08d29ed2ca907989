using System.Collections;
using pririto.storage;
using UnityEngine;

/// <summary>
/// Gives the player powerups for IAP. 
/// </summary>
public class PowerupPurchasedHandler {

    public static void HandlePurchase(ref PurchaseModel purchase)
    {
        JsonDictionary package = PackagesManager.GetPackageById(purchase.Id);
        int powerups = package.getInt("powerups", 0);

        //PROPER DATA SETUP, IF YOU ARE USING PACKAGES MANAGEMENT
        IDictionary data = package.CopyData(null);
        package.setData(data);
        purchase = new PurchaseModel(package);
        Solitaire.AddPowerups(powerups, false, 128, true);
    }
}
