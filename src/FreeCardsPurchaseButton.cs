/*
 * Shows a pack's price and quantity, and on click posts a PurchasePack notification carrying,
 * under key pID, the id stored by SetupPurchaseButton.
 */
using UnityEngine;

public class FreeCardsPurchaseButton: MonoBehaviour
{
	[SerializeField] private UILabel priceLabel;
	[SerializeField] private UILabel quantityLabel;
	
	private string purchaseID;
	
	public void SetupPurchaseButton(float price, int quantity, string pID)
	{
		priceLabel.text = "$"+price.ToString();
		quantityLabel.text = "+"+quantity.ToString();
		
		purchaseID =  pID;
	}
	
	private void OnClick()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "PurchasePack", new System.Collections.Hashtable(){
			{"pID",purchaseID}
		});
	}
}
