/*
 * When enabled, shows half the total of the first credits package, prefixed with '+' and formatted
 * with digit group separators.
 */
using UnityEngine;

public class FacebookLoginPopup : MonoBehaviour
{
    [SerializeField]
    private UILabel creditsAmountLabel;

    void OnEnable()
    {
        creditsAmountLabel.text = '+' + (PackagesManager.GetTotalAmountByPackage(PackagesManager.GetPackageByIndex("credits", 0)) / 2).ToString("##,##0");
    }

    private void Connect()
    {
    }

    private void Close()
    {
        NGUITools.SetActive(gameObject, false);
    }
}
