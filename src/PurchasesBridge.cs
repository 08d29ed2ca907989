/*
 * Base of the store bridges: holds the purchase manager a bridge reports to. A bridge with no
 * store behind it answers every purchase unpaid; a consumed purchase is reported paid.
 */
using UnityEngine;

public abstract class PurchasesBridge
{
	protected InAppPurchasesManager manager;
	protected bool isLogging = false;

	public PurchasesBridge(InAppPurchasesManager manager)
	{
		this.manager = manager;
	}

	protected void Log(string message)
	{
		if(isLogging)
		{
			Debug.Log(message);
		}
	}

	public virtual void init(string key)
	{
	}

	public virtual void queryInventory(string[] skus)
	{
	}

	public virtual void Purchase(string sku)
	{
		Log("No store to purchase " + sku);
		manager.notify(false, new NativePurchase(NativePurchase.setNavitePurchaseErrorCode("NOT_SUPPORTED"), "NOT_SUPPORTED"));
	}

	public virtual void Consume(NativePurchase purchase)
	{
		manager.notify(true, purchase);
	}

	public virtual void setLogging(bool isLogging)
	{
		this.isLogging = isLogging;
	}

	protected virtual NativePurchase BuildPurchase(object parameters)
	{
		return new NativePurchase(parameters as string);
	}
}
