/*
 * Shows the player's VIP level and purchase bonus each time the object is enabled. Players who
 * have never bought anything see the first-purchase wording; everyone else sees the all-purchases
 * wording.
 */
using UnityEngine;
using System;

/// <summary>
/// Shows the player's VIP level and purchase bonus in the store front.
/// </summary>
public class StoreFrontWindow : MonoBehaviour
{
    [SerializeField]
    private UILabel VipLevelLabel;
    [SerializeField]
    private UILabel VipBonusLabel;

    private void OnEnable()
    {
        var vipLevel = VipHandler.Instance.GetVIPLevel();
        // The handler returns a fraction, so 0.15 becomes 15 before it is formatted into "+{0}%".
        var purchasePercent = VipHandler.Instance.GetPurchasePercentByLevel() * 100;
        VipLevelLabel.text = vipLevel.ToString();
        // A total of zero or less means no purchase has been made yet.
        if (App.Player.TotalPurchase <= 0)
        {
            VipBonusLabel.text = String.Format(Localization.Localize("Vip_Bonus_Percent_On_First_Purchase", defaultValue: "+{0}% ON FIRST PURCHASE"), purchasePercent.ToString());
            return;
        }
        VipBonusLabel.text = String.Format(Localization.Localize("Vip_Bonus_Percent_On_All_Purchases_Upper", defaultValue: "+{0}% ON ALL PURCHASES"), purchasePercent.ToString());
    }


    
}
