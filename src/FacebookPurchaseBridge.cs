/*
 * Facebook store bridge: init marks the manager initialized unconditionally, Purchase hands the
 * SKU and this bridge to UnityBridge, and Consume logs the SKU and defers to the base
 * PurchasesBridge behaviour.
 */
using UnityEngine;

public class FacebookPurchaseBridge : PurchasesBridge
{
	public FacebookPurchaseBridge(InAppPurchasesManager manager) : base(manager)
	{
		Log("FacebookPurchaseBridge");
	}

	public override void init(string key)
	{
		Log("Init Facebook Purchase Bridge!");
		manager.Initialized = true;
	}

    public override void Purchase(string sku)
	{
		Log("FacebookPurchaseBridge PURCHASE " + sku);
        UnityBridge.Purchase(sku, this);
	}

    public override void Consume(NativePurchase nativePurchase)
	{
		Log("FacebookPurchaseBridge CONSUME " + nativePurchase.Sku);
		base.Consume(nativePurchase);
	}
}
