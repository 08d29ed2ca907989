/*
 * Facebook payments: the web page that hosts the game takes the payment and answers the bridge
 * that asked. No such page is behind this build, so no payment is taken and the purchase is
 * answered unpaid.
 */
public class UnityBridge
{
	public static void Purchase(string sku, FacebookPurchaseBridge callbackTarget)
	{
		App.Purchases.notify(false, new NativePurchase(NativePurchase.setNavitePurchaseErrorCode("NOT_SUPPORTED"), "NOT_SUPPORTED"));
	}
}
