/*
 * Reports a finished purchase to the app's tracker: the real purchase (item, dollars spent and
 * the store's purchase) and, for a credits package, the credits bought.
 */
using System.Collections.Generic;

namespace pririto.storage
{
	public class TrackingHandler
	{
		public static readonly TrackingHandler Instance = new TrackingHandler();

		public void ProcessPurchase(PurchaseModel purchase, NativePurchase nativePurchase)
		{
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add("Item Purchased", purchase.Id);
			data.Add("Dollars Spent", purchase.SalePrice.ToString());
			data.Add("Purchase_Info", nativePurchase);
			App.Tracker.track(Events.REAL_PURCHASE, data);

			if(purchase.PurchaseType == Consumable.credits)
			{
				App.Tracker.track(Events.PURCHASE_CREDITS, "Amount", purchase.Credits.ToString());
			}
		}
	}
}
