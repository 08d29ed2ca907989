using UnityEngine;

/// <summary>
/// Purchases an item right away when tapped
/// </summary>
public class SpecialPurchaseButton : MonoBehaviour
{

	#region Fields
	[SerializeField] string PackageName = "jewel_crush_no_ads";
	#endregion

	#region Methods
	void OnClick()
	{
		doPurchase();
    }

    private void doPurchase()
    {
        App.Purchases.Purchase(PackageName);
    }
	#endregion
}
