/*
 * Connects the shared purchase manager to Amazon's in-app purchasing service. The constructor
 * registers this bridge as a plugin observer, subscribes four response listeners and requests user
 * data, and every later request is answered asynchronously through those listeners. A query chains
 * product data into a reset purchase-updates request whose receipts are all marked fulfilled. A
 * successful purchase is reported to the manager through Consume and then fulfilled. Response
 * statuses are matched against the names of the private Status enum.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.amazon.device.iap.cpt;

public class AmazonPurchasesBridge : PurchasesBridge, PluginObserver
{
    private enum Status
    {
        SUCCESSFUL,
        NOT_SUPPORTED,
        FAILED,
        INVALID_SKU,
        ALREADY_PURCHASED
    }

    private bool initialized = false;

	private List<com.amazon.device.iap.cpt.PurchaseReceipt> pendingPurchases;
	private String user_id;

	private IAmazonIapV2 iapService;

	public AmazonPurchasesBridge(InAppPurchasesManager manager) : base(manager)
	{
		Debug.Log("AmazonPurchases!");

		// Adds this bridge to the PluginObserverManager singleton, which is why the class also
		// implements the observer's type, name and status methods.
		MonoSingletonSelfGenerating<PluginObserverManager>.Instance.AddObserver(this);

		iapService = AmazonIapV2Impl.Instance;

        initialized = true;

        // Listeners are attached before any request is sent, so the getUserData call at the end of
        // the constructor is answered by onGetUserIdResponseEvent.
        iapService.AddPurchaseResponseListener(purchaseEventHandler);

        iapService.AddGetPurchaseUpdatesResponseListener(purchaseUpdateEventHandler);

        iapService.AddGetUserDataResponseListener(onGetUserIdResponseEvent);

        iapService.AddGetProductDataResponseListener(productDataResponseEvent);

        // The manager is marked initialized without waiting for any response, so isWorking returns
        // true from construction on.
        manager.Initialized = true;
		getUserData();
	}

	public PluginObserverManager.ObserverType getType(){
		return PluginObserverManager.ObserverType.PurchaseBridge;
	}

	public string pluginName(){
		return "Kindle Store";
	}

	public string errorMessage(){
		if(!isInitialized()){
			return "Not initialized!";
		}
		else if(!isWorking()){
			return "Failed to query the inventory, service not working.";
		}

		return "Bridge working correctly.";
	}

	public bool isWorking(){
		return manager.Initialized;
	}

	public bool isInitialized(){
		return initialized;
	}

    public override void queryInventory(string[] skus)
    {
		Log("Amazon queryInventory!");
        getProductData(skus);
	}

	public override void Purchase(String sku){
		Log("Amazon Purchase " + sku);
        var skuToPurchase = new SkuInput();
		skuToPurchase.Sku = sku;
		iapService.Purchase(skuToPurchase);
	}

	public override void Consume(NativePurchase purchase){
		//Kindle Purchases don't consume, but we need to process the purchase anyway
		manager.notify(true, purchase);
		
		// Each call drops the head of pendingPurchases and recurses on the new head. With three
		// entries, the list shrinks 3→2→1→0 across three nested calls, and the last call clears
		// it.
		if(pendingPurchases != null && pendingPurchases.Count > 0){
			pendingPurchases.RemoveAt(0);
			
			if(pendingPurchases.Count > 0){
				Consume(BuildPurchase(pendingPurchases[0]));
			}
			else{
				pendingPurchases.Clear();
			}
		}
	}

	private void getUserData(){
		iapService.GetUserData();
	}

    private void getProductData(string[] skus) { 
        var skusParameters = new SkusInput(); 
        skusParameters.Skus = new List<string>(skus); 
        iapService.GetProductData(skusParameters); 
    } 

	private void getPurchaseUpdates(){
        var reset = new ResetInput();
		reset.Reset = true;
		iapService.GetPurchaseUpdates(reset);
	}

	private void purchaseEventHandler(PurchaseResponse purchaseResponse){
		Log("Amazon purchaseEventHandler");
		// The status string must equal an enum name such as "SUCCESSFUL"; any other value,
		// including an unknown one, takes the failure path.
		if (purchaseResponse.Status == Status.SUCCESSFUL.ToString()) {
			purchaseSucceededEvent(purchaseResponse);
		} else {
			purchaseFailedEvent(purchaseResponse.Status);
		}
	}

	private void purchaseUpdateEventHandler(GetPurchaseUpdatesResponse purchaseUpdates){
		Log("Amazon purchaseUpdateEventHandler");
		if (purchaseUpdates.Status == Status.SUCCESSFUL.ToString()) {
            amazonRetrieveInventorySuccess(purchaseUpdates);

            // Receipts from purchase updates are only marked fulfilled with Amazon here; the
            // manager is not notified of them.
            if(purchaseUpdates.Receipts != null && purchaseUpdates.Receipts.Count > 0)
            {
                foreach(var receipt in purchaseUpdates.Receipts)
                {
                    NotifyFulfilled(receipt);
                }
            }
		} else {
			amazonRetrieveInventoryFail(purchaseUpdates.Status);
		}
	}

	private void purchaseSucceededEvent(PurchaseResponse purchase){
		Log("Amazon purchaseSuccessfulEvent: " + purchase);
	
		// The manager is notified through Consume before Amazon is told the receipt is fulfilled.
		Consume(BuildPurchase(purchase));
        NotifyFulfilled(purchase);
	}

    private void NotifyFulfilled(com.amazon.device.iap.cpt.PurchaseReceipt receipt)
    {
        // Let's make sure we notify amazon of proper fulfilment, may be duplicate, but who cares
        var notify = new NotifyFulfillmentInput();
        notify.FulfillmentResult = "FULFILLED";
        notify.ReceiptId = receipt.ReceiptId;
        iapService.NotifyFulfillment(notify);
    }

    private void NotifyFulfilled(PurchaseResponse purchase)
    {
        // Let's make sure we notify amazon of proper fulfilment, may be duplicate, but who cares
        var notify = new NotifyFulfillmentInput();
        notify.FulfillmentResult = "FULFILLED";
        notify.ReceiptId = purchase.PurchaseReceipt.ReceiptId;
        iapService.NotifyFulfillment(notify);
    }
	
	private void purchaseFailedEvent(string reason){
		Log("Amazon Purchase failed!:  " + reason);
		// The raw status string is passed both to the error-code helper and as the failure reason.
		manager.notify(false, new NativePurchase(NativePurchase.setNavitePurchaseErrorCode(reason), reason));
	}

    private void productDataResponseEvent(GetProductDataResponse response)
    {
        if (response.Status == Status.SUCCESSFUL.ToString()) { 
            queryInventorySucceededEvent(response);
        } else {
            queryInventoryFailedEvent(response.Status);
        }
    }

    private void queryInventorySucceededEvent(GetProductDataResponse response){
		Log("Amazon queryInventorySucceededEvent");
		// A successful product query triggers a reset purchase-updates request, whose response is
		// handled by purchaseUpdateEventHandler.
		getPurchaseUpdates();
	}

	private void queryInventoryFailedEvent(string reason){
		Log("Amazon query inventory failed " + reason);
	}

	private void amazonRetrieveInventorySuccess(GetPurchaseUpdatesResponse purchaseUpdates){
		Log("Amazon RetrieveInventorySuccess");
	}

	private void amazonRetrieveInventoryFail(String reason){
		Log("Amazon retrieve inventory failed " + reason);
    }

    private void onSdkAvailableEvent(Boolean isTestMode)
    {
		Log("Amazon onSdkAvailableEvent. isTestMode: " + isTestMode);
    }
	
    private void onGetUserIdResponseEvent(GetUserDataResponse args)
    {
		Log("Amazon onGetUserIdResponseEvent: " + args.AmazonUserData.UserId);
		// user_id stays null until this response arrives, so purchases built earlier carry a null
		// KindleUserId.
		user_id = args.AmazonUserData.UserId;
    }

	public override void setLogging(bool isLogging){
		this.isLogging = isLogging;
	}

    protected override NativePurchase BuildPurchase(object parameters)
    {
        NativePurchase amazonPurchase = null;

        // Only an exact PurchaseResponse type takes this branch. Any other object is cast to
        // PurchaseReceipt, and a non-receipt becomes null, which makes the Sku access throw.
        if (parameters.GetType() == typeof(PurchaseResponse))
        {
            var purchase = parameters as PurchaseResponse;

            amazonPurchase = new NativePurchase(purchase.PurchaseReceipt.Sku);
            amazonPurchase.Token = purchase.PurchaseReceipt.ReceiptId;
            amazonPurchase.KindleUserId = user_id;
        }
        else
        {
            var receipt = parameters as com.amazon.device.iap.cpt.PurchaseReceipt;

            amazonPurchase = new NativePurchase(receipt.Sku);
            amazonPurchase.Token = receipt.ReceiptId;
            amazonPurchase.KindleUserId = user_id;
		}

		return amazonPurchase;
    }
}
