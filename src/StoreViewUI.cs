#if STORE_DEBUG
#define DEBUG_STOREKIT
#endif

using UnityEngine;
using System.Collections.Generic;

using Prime31;

using System;

public class StoreViewUI : MonoSingleton<StoreViewUI>
{

	#region Declarations

	[SerializeField]
	private StoreReceiptQueue storeReceiptQueue;

	[SerializeField]
	private StoreClubReceiptDisplay clubPointsReceipt;

	[SerializeField]
	private VipHelpWindow vipHelpWindow;

	[SerializeField]
	private VipStatusWindow vipStatusWindow;

	public StatViewReplicator svRep { get { return statViewReplicator; } }

	[SerializeField]
	private GameObject purchaseFailedMessage;
	
	[SerializeField]
	private GameObject OutOfCreditsMessageWindow;

	[SerializeField]
	private GeneralStoreMessagePopup MessagePopup;

	[SerializeField]
	private Camera StoreCamera;

	[SerializeField]
	private StoreTabs storeTabs;

	[SerializeField]
	private GameObject storeWindow;

	[SerializeField]
	private CameraOperator camOperator;

	private CameraOperator _StoreCameraOperator;
	private CameraOperator StoreCameraOperator
	{
		get
		{
			if (null == _StoreCameraOperator)
			{
				_StoreCameraOperator = StoreCamera.GetComponent<CameraOperator>() as CameraOperator;
			}
			return _StoreCameraOperator;
		}
	}

	[SerializeField]
	private ExternalStoreWindowControl externalWindowControl;

	[SerializeField]
	private StatViewReplicator statViewReplicator;

	public static bool ShowStoreWindowAfterReceipts = true;	// For queueing receipts from packages, etc...
	
	public ScratchCard scratchCard;
	
	public UIAtlas StoreAtlas;

	public ConsumableAmountPair[] testStoreReceipts;

	public string specialMode = "none";
	
	public bool StatIsCountingUp
	{
		get
		{
			if (statViewReplicator.StatViewDuplicate == null)
			{
				return false;
			}

			if (!statViewReplicator.StatViewDuplicate.isActiveAndEnabled)
			{
				return false;
			}

			return statViewReplicator.StatViewDuplicate.GetTickTimeLeft() > 0;
		}
	}

	#endregion

	#region API

	public void UpdatePackages()
	{
		return;
	}

	/// <summary>
	/// Used to assure we get an ACTUAL StoreViewUI, by instantiating the singleton on demand!
	/// </summary>
	/// <returns>The instance.</returns>
	public static StoreViewUI GetInstance()
	{
		if (StoreRootOnDemand.Instance == null)
		{
			Debug.LogError("Failed to instantiate Store. :(");
		}

		return StoreViewUI.Instance;
	}

	public bool StoreCameraActive()
	{
		return StoreCamera.gameObject.activeInHierarchy;
	}

	private void EnableStoreCamera()
	{
		if (Screen.orientation == ScreenOrientation.LandscapeRight)
		{
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
		else
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}

		ScreenRecognizer.Instance.HandleNewOrientation(ScreenRecognizer.Orientation.LANDSCAPE, false);

		if (!this.StoreCameraActive())
		{
			this.camOperator.TurnOn();
			NGUITools.SetActive(StoreCamera.gameObject, true);
		}
		
		NotifyStoreOpened();
	}

	public void OpenStore(Consumable tab = Consumable.credits)
	{
		EnableStoreCamera();
		
		ShowStoreWindowUI(true);
		storeTabs.SwitchToTab(tab);

		storeTabs.UpdateForSpecialMode(specialMode);
		
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}

	private void NotifyStoreOpened()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "OnStoreOpened");
	}
	
	public void CloseStore()
	{
		specialMode = "none";
		storeTabs.ClearSpecialMode();
		
		if (!this.StoreCameraOperator.TurnOff()) { return; }

		if (Application.loadedLevelName == "MainScene")
		{
			ScreenRecognizer.Instance.SetPreferredOrientation();
		}
		
		NotificationCenter.DefaultCenter.PostNotification(this, "OnStoreClose");
	}

	#endregion

	#region Builtin Methods

	void Awake()
	{
		statViewReplicator.SetStatViewActive(false, true);
	}

	void Start()
	{
	}

	#endregion

	#region Helpers/Notifications

	public void QueueWindow(GameObject originalWindow)
	{
		GameObject dupe = externalWindowControl.GetDuplicateWindow(originalWindow);
		EnableStoreCamera();
		StoreWindowManager.Instance.Add(dupe, true);
	}

	public void ShowStoreWindowUI(bool isActive)
	{
		statViewReplicator.SetStatViewActive(true, false);
		
		if (storeWindow.activeSelf == isActive) { return; }
		
		NGUITools.SetActive(storeWindow, isActive);
	}

	public void ShowNotification(string message, PromptType prompt=PromptType.OKAY, bool messageIsLocalizationKey=false)
	{
		EnableStoreCamera();
		MessagePopup.Setup(message, prompt, messageIsLocalizationKey);
		StoreWindowManager.Instance.Add(MessagePopup.gameObject, true);
	}
	
	public void ShowOutOfCredits()
	{
		EnableStoreCamera();
		StoreWindowManager.Instance.Add(OutOfCreditsMessageWindow, true);
	}

	public void ShowPurchaseFailed()
	{
		EnableStoreCamera();
		StoreWindowManager.Instance.Add(purchaseFailedMessage, true);
	}

	public void ShowReceipts(PurchaseModel purchased)
	{
		this.statViewReplicator.SetStatViewActive(true, true);  // Make sure total credits/coins are up top.
		
		if (purchased == null)
		{
			Debug.Log("purchased is null");
		}
		if ((purchased.EasyAmountsList as System.Object) == null)
		{
			Debug.Log("easy list is null"); 
		}

		ShowReceipts(purchased.EasyAmountsList);
	}

	public void ShowReceipts(List<ConsumableAmountPair> ezAmounts, bool showStoreAfter=true)
	{
		if (ezAmounts.Count <= 0) { return; }

		StoreViewUI.ShowStoreWindowAfterReceipts = showStoreAfter;

		EnableStoreCamera();
		this.storeReceiptQueue.ShowStoreReceipts(ezAmounts);
	}

	public void ShowClubPointsGained(int amount)
	{
		this.clubPointsReceipt.ShowPointsGained(amount);
	}

	public void ShowScratchCard(PurchaseModel purchase, ScratchCardType scratchCardType)
	{
		this.scratchCard.SetUpScratcher(purchase, scratchCardType);

		StoreWindowManager.Instance.Add(this.scratchCard.gameObject, false);
	}
	
	public void ShowVipWindow()
	{
		EnableStoreCamera();
		vipHelpWindow.Init();
		StoreWindowManager.Instance.Add(vipHelpWindow.gameObject, true);
	}
	
	public void ShowVipStatusWindow(PurchaseModel purchased=null)
	{
		EnableStoreCamera();
		vipStatusWindow.Setup(purchased);
		StoreWindowManager.Instance.Add(vipStatusWindow.gameObject, true);
	}

	public void OpenStoreReceiptTest()
	{
		List<ConsumableAmountPair> receiptList = new List<ConsumableAmountPair>();

		for (int i = 0; i < this.testStoreReceipts.Length; i++)
		{
			ConsumableAmountPair ezValue = this.testStoreReceipts[i];
			ezValue.Value = i * 1000;
			receiptList.Add(ezValue);
		}

		this.storeReceiptQueue.ShowStoreReceipts(receiptList);
	}

	public void ClearStoreWindows()
	{
		if (null != StoreWindowManager.Instance)
		{
			StoreWindowManager.Instance.CloserAndClearWindows();
		}
	}

	public void RefreshTabs()
	{
		storeTabs.RefreshTabContents();
	}

	#endregion

}
