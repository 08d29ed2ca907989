/*
 * Restore-purchases button that starts hidden and, if the stored "player_restored" flag is 1,
 * listens for purchases. A purchased SKU containing "removeads" sets the flag to 2 and hides the
 * button.
 */
using UnityEngine;
using pririto.plugins;
public class ButtonRestoreTransactions : MonoBehaviour 
{

	void OnEnable()
	{
		Hide();
	}

	private void Start () 
	{
		// A missing key defaults to 1, so a fresh install listens for restored purchases.
		int IsRestored = PlayerPrefs.GetInt("player_restored",1);

		if(IsRestored != 1 )
		{
			Hide();
		}
		else
		{
			App.Purchases.addPurchaseListener(Purchased);
		}
	}
	
	private void Purchased(NativePurchase purchase)
	{
		string sku = purchase.Sku;		
		
		if(sku.IndexOf("removeads") > -1)
		{			
			PlayerPrefs.SetInt("player_restored",2);
			PlayerPrefs.Save();
			Hide();
		}
	}

	private void OnClick()
	{					
		App.Purchases.RestorePreviousPurchases();		
	}

	private void Hide()
	{		
		NGUITools.SetActive(gameObject,false);
	}
}
