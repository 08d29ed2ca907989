/*
 * The game's purchase manager (App.Purchases). Init starts the store bridge of the platform:
 * Amazon on Android, Apple on iPhone, Facebook elsewhere. Purchase hands a sku to the bridge and
 * keeps the package the store asked for as CurrentPurchase until the bridge answers through
 * notify, which passes the purchase to the listeners added with addPurchaseListener. Restoring
 * queries the inventory again, which makes the store resend what was bought before.
 */
using System;
using UnityEngine;

public class InAppPurchasesManager
{
	public bool Initialized = false;
	public PurchaseModel CurrentPurchase;

	private PurchasesBridge bridge;
	private string[] inventory;
	private Action<NativePurchase> onPurchased;
	private Action<NativePurchase> onFailed;

	public bool Logging
	{
		set { bridge.setLogging(value); }
	}

	public void Init(string key)
	{
		switch(Application.platform)
		{
			case RuntimePlatform.Android:
				bridge = new AmazonPurchasesBridge(this);
				break;
			case RuntimePlatform.IPhonePlayer:
				bridge = new ApplePurchasesBridge(this);
				break;
			default:
				bridge = new FacebookPurchaseBridge(this);
				break;
		}
		bridge.init(key);
	}

	public void QueryInventory(string[] skus)
	{
		inventory = skus;
		bridge.queryInventory(skus);
	}

	public void RestorePreviousPurchases()
	{
		bridge.queryInventory(inventory);
	}

	public void Purchase(string sku)
	{
		CurrentPurchase = null;
		bridge.Purchase(sku);
	}

	public void Purchase(PurchaseModel purchase)
	{
		CurrentPurchase = purchase;
		bridge.Purchase(purchase.Id);
	}

	public void addPurchaseListener(Action<NativePurchase> purchased, Action<NativePurchase> failed = null)
	{
		onPurchased += purchased;
		if(failed != null)
		{
			onFailed += failed;
		}
	}

	public void notify(bool success, NativePurchase purchase)
	{
		Action<NativePurchase> listeners = success ? onPurchased : onFailed;
		if(listeners != null)
		{
			listeners(purchase);
		}
		CurrentPurchase = null;
	}
}
