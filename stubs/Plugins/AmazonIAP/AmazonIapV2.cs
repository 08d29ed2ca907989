// Stand-in for the Amazon In-App Purchasing plugin (com.amazon.device.iap.cpt). Nothing is ever paid: each request
// is answered on a later frame through the registered response listeners. GetUserData gives this device's user,
// GetProductData knows none of the skus, GetPurchaseUpdates has no receipts, and every Purchase fails (FAILED).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.amazon.device.iap.cpt
{
	public interface IAmazonIapV2
	{
		void GetUserData();
		void GetProductData(SkusInput skusInput);
		void GetPurchaseUpdates(ResetInput resetInput);
		void Purchase(SkuInput skuInput);
		void NotifyFulfillment(NotifyFulfillmentInput input);
		void AddGetUserDataResponseListener(Action<GetUserDataResponse> listener);
		void AddGetProductDataResponseListener(Action<GetProductDataResponse> listener);
		void AddGetPurchaseUpdatesResponseListener(Action<GetPurchaseUpdatesResponse> listener);
		void AddPurchaseResponseListener(Action<PurchaseResponse> listener);
	}

	public class AmazonIapV2Impl : IAmazonIapV2
	{
		public static readonly AmazonIapV2Impl Instance = new AmazonIapV2Impl();

		public readonly List<Action<GetUserDataResponse>> userDataListeners = new List<Action<GetUserDataResponse>>();
		public readonly List<Action<GetProductDataResponse>> productDataListeners = new List<Action<GetProductDataResponse>>();
		public readonly List<Action<GetPurchaseUpdatesResponse>> purchaseUpdatesListeners = new List<Action<GetPurchaseUpdatesResponse>>();
		public readonly List<Action<PurchaseResponse>> purchaseListeners = new List<Action<PurchaseResponse>>();

		public void AddGetUserDataResponseListener(Action<GetUserDataResponse> listener) { userDataListeners.Add(listener); }
		public void AddGetProductDataResponseListener(Action<GetProductDataResponse> listener) { productDataListeners.Add(listener); }
		public void AddGetPurchaseUpdatesResponseListener(Action<GetPurchaseUpdatesResponse> listener) { purchaseUpdatesListeners.Add(listener); }
		public void AddPurchaseResponseListener(Action<PurchaseResponse> listener) { purchaseListeners.Add(listener); }

		public void GetUserData()
		{
			// The user id here is the device's unique identifier, unlike the service, which gives
			// the id of the signed-in Amazon account.
			Answer(userDataListeners, new GetUserDataResponse { Status = "SUCCESSFUL", AmazonUserData = new AmazonUserData { UserId = SystemInfo.deviceUniqueIdentifier } });
		}

		public void GetProductData(SkusInput skusInput)
		{
			Answer(productDataListeners, new GetProductDataResponse { Status = "SUCCESSFUL", UnavailableSkus = new List<string>(skusInput.Skus) });
		}

		/// <summary>
		/// resetInput is ignored here. The service uses Reset to choose between the whole receipt
		/// history and only the receipts since the last call.
		/// </summary>
		public void GetPurchaseUpdates(ResetInput resetInput)
		{
			Answer(purchaseUpdatesListeners, new GetPurchaseUpdatesResponse { Status = "SUCCESSFUL", Receipts = new List<PurchaseReceipt>() });
		}

		public void Purchase(SkuInput skuInput)
		{
			Debug.Log("Amazon IAP: " + skuInput.Sku + " not paid");
			Answer(purchaseListeners, new PurchaseResponse { Status = "FAILED" });
		}

		// No purchase is ever made, so there is nothing to fulfil.
		public void NotifyFulfillment(NotifyFulfillmentInput input) { }

		static void Answer<T>(List<Action<T>> listeners, T response)
		{
			if (!Responder.instance)
			{
				GameObject go = new GameObject("AmazonIapV2");
				UnityEngine.Object.DontDestroyOnLoad(go);
				Responder.instance = go.AddComponent<Responder>();
			}
			Responder.instance.due.Add(() => { foreach (Action<T> l in listeners.ToArray()) l(response); });
		}

		// Delivers the answers one frame after their request, as the service answers asynchronously.
		class Responder : MonoBehaviour
		{
			internal static Responder instance;
			internal List<Action> due = new List<Action>();
			void Update()
			{
				Action[] now = due.ToArray();
				due.Clear();
				foreach (Action a in now) a();
			}
		}
	}

	public class SkuInput { public string Sku; }
	public class SkusInput { public List<string> Skus; }
	public class ResetInput { public bool Reset; }
	public class NotifyFulfillmentInput { public string ReceiptId, FulfillmentResult; }

	public class AmazonUserData { public string UserId; }
	public class PurchaseReceipt { public string ReceiptId, Sku; }

	public class GetUserDataResponse { public string Status; public AmazonUserData AmazonUserData; }
	public class GetProductDataResponse { public string Status; public List<string> UnavailableSkus; }
	public class GetPurchaseUpdatesResponse { public string Status; public List<PurchaseReceipt> Receipts; }
	public class PurchaseResponse { public string Status; public PurchaseReceipt PurchaseReceipt; }
}
