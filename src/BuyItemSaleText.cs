/*
 * Relays the price-loaded and sale-price-loaded messages to the parent's components.
 */
using UnityEngine;

public class BuyItemSaleText : MonoBehaviour
{
	void OnPriceLoaded()
	{
		this.transform.parent.SendMessage("OnPriceLoaded");
	}

	void OnSalePriceLoaded()
	{
		this.transform.parent.SendMessage("OnSalePriceLoaded");
	}
}
