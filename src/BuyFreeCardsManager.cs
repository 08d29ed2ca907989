/*
 * Fills the free-card purchase buttons from the package table whenever enabled. It forwards
 * "PurchasePack" notifications to the purchase service with the pack id they carry.
 */
using UnityEngine;
using IAP;
using com.pririto;
using com.pririto.core;
using Com.Scorpion.Json;

public class BuyFreeCardsManager : MonoBehaviour
{
	[SerializeField]private FreeCardsPurchaseButton[] buttonList;
	
	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "PurchasePack");
	}
	
	private void OnEnable()
	{
		// Button i reads package i, so the package table needs at least as many entries as
		// buttonList.
		for(int i=0; i<buttonList.Length; ++i)
		{
			buttonList[i].SetupPurchaseButton((float)BuyFreeCardsPurchaseHandler.FreeCardsPackages[i]["sale_price"],
			                                  (int)BuyFreeCardsPurchaseHandler.FreeCardsPackages[i]["freeCards"],
			                                  BuyFreeCardsPurchaseHandler.FreeCardsPackages[i]["id"].ToString());
		}
	}

	private void PurchasePack(Notification n)
	{
		// The observer is registered by this method's name in Awake, and the notification data
		// must hold a string under "pID".
		Purchase((string)n.data["pID"]);
	}

	private void Purchase(string packId)
	{
		App.Purchases.Purchase(packId);
	}
}
