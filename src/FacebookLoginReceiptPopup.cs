/*
 * When enabled, shows half the total of the first credits package as a '+' amount with group
 * separators.
 */
using UnityEngine;

public class FacebookLoginReceiptPopup : MonoBehaviour
{
    [SerializeField]
    private UILabel creditsAmountLabel;

    void OnEnable()
    {
        creditsAmountLabel.text = '+' + (PackagesManager.GetTotalAmountByPackage(PackagesManager.GetPackageByIndex("credits", 0)) / 2).ToString("##,##0");
    }

    private void Collect()
    {
    }
}
