#if STORE_DEBUG
#define DEBUG_STOREKIT
#endif

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoreTabs : MonoBehaviour
{
	public StoreTabButton tabButtonPrefab;
	public StoreTabButton tabButtonPrefab_horizontal;
	public StoreTabContents tabContentsPrefab;
	public StoreTabContentsRadio tabContentsRadioPrefab;
	public bool useRadio = true;


	[SerializeField]
	public List<Consumable> hideInStore;
	public UIGrid tabButtonsGrid;
	public UIGrid tabButtonsGrid_horizontal;
	public Transform tabContentsRoot;

	[SerializeField]
	GameObject[] creditTabActivePartners;

	StoreTabButton[] tabButtons;
	Consumable currentTabConsumableType;

	int lastTabIndex;

	void Start()
	{
		//Delete any built-in tabs and contents
		foreach (Transform child in tabContentsRoot)
		{
			Destroy(child.gameObject);
		}
		
		if(useRadio){
			foreach (Transform child in tabButtonsGrid.transform)
			{
				Destroy(child.gameObject);
			}
		} else {
			foreach (Transform child in tabButtonsGrid_horizontal.transform)
			{
				Destroy(child.gameObject);
			}
		}

		

		//Generate list of tabs
		CreateTabs(App.StoreConfig.availablePurchases);
	}

	void CreateTabs(Consumable[] data)
	{
		tabButtons = new StoreTabButton[data.Length];

		for (int i = 0; i < data.Length; i++)
		{
			Consumable curCurrency = data[i];

			if (hideInStore.Contains(curCurrency)) { continue; }

			GameObject buttonGo;
			GameObject contentsGo;

			if(useRadio){
				//Instantiate a new "tab" button
				buttonGo = NGUITools.AddChild(tabButtonsGrid.gameObject, tabButtonPrefab.gameObject);

				//Instantiate new StoreTabContents from tabContentsPrefab
				contentsGo = NGUITools.AddChild(tabContentsRoot.gameObject, tabContentsRadioPrefab.gameObject);
			} else {
				buttonGo = NGUITools.AddChild( tabButtonsGrid_horizontal.gameObject, tabButtonPrefab_horizontal.gameObject );
				contentsGo = NGUITools.AddChild(tabContentsRoot.gameObject, tabContentsPrefab.gameObject);
			}

			//Prepare button to toggle all the contents
			tabButtons[i] = buttonGo.GetComponent<StoreTabButton>();
			tabButtons[i].name = i.ToString() + " - " + data[i].ToString();
			tabButtons[i].SetSprite(curCurrency);
			tabButtons[i].SetTabContents(contentsGo.transform);

			//Delegate that activates the tab
			UIEventListener.Get(tabButtons[i].gameObject).onClick += onTabButtonClicked;

			//Setup contents (currency and packages)
			if(useRadio){
				StoreTabContentsRadio content = contentsGo.GetComponent<StoreTabContentsRadio>();
				content.Setup(curCurrency);
			} else {
				StoreTabContents content = contentsGo.GetComponent<StoreTabContents>();
				content.Setup(curCurrency);
			}

			//Activate the first tab and content
			if (i == 0)
			{
				tabButtons[i].ActivateTab(true);
			}
			else
			{
				NGUITools.SetActive(contentsGo.gameObject, false);
			}
		}

		// reposition grid to account for dynamic button width
		if(useRadio){
			tabButtonsGrid.Reposition();
		} else {
			tabButtonsGrid_horizontal.Reposition();
		}
	}

	public void SwitchToTab(Consumable selection)
	{


		currentTabConsumableType = selection;

		if (tabButtons == null || tabButtons.Length <= 0)
		{
			return;
		}

		foreach (StoreTabButton b in tabButtons)
		{
			if (b == null) { continue; }

			if (b.tabCurrency == selection)
			{
				onTabButtonClicked(b.gameObject);
			}
		}
	}

	void onTabButtonClicked(GameObject sender)
	{
		StartCoroutine(switchToTab(sender));
	}

	IEnumerator switchToTab(GameObject sender)
	{
		// wait until frame end
		yield return new WaitForEndOfFrame();

		for (int i = 0; i < tabButtons.Length; i++)
		{
			if (tabButtons[i] == null) { continue; }

			// Enable button if it is activated button.
			if (sender == tabButtons[i].gameObject)
			{
				lastTabIndex = i;
				tabButtons[i].ActivateTab(true);
			}
			else
			{
				tabButtons[i].ActivateTab(false);
			}
		}

		StoreTabButton senderTab = sender.GetComponent<StoreTabButton>();
		if (null != senderTab)
		{
	
			for (int i = 0; i < creditTabActivePartners.Length; i++)
			{
				if (senderTab.tabCurrency == Consumable.credits)
				{
					lastTabIndex = i;
					NGUITools.SetActive(creditTabActivePartners[i].gameObject, true);
				}
				else
				{
					NGUITools.SetActive(creditTabActivePartners[i].gameObject, false);
				}
			}
		}
	}

	void PickRandomTab()
	{
		int index = Random.Range(0, tabButtons.Length);
		tabButtons[index].gameObject.SendMessage("OnClick");
	}

	public void RefreshTabContents(){

		if(useRadio){
			StoreTabContentsRadio[] tabContentsArray = tabContentsRoot.GetComponentsInChildren<StoreTabContentsRadio>(true);
			foreach (StoreTabContentsRadio tabContent in tabContentsArray)
			{
				tabContent.Refresh();
			}
		} else {
			StoreTabContents[] tabContentsArray = tabContentsRoot.GetComponentsInChildren<StoreTabContents>(true);
			foreach (StoreTabContents tabContent in tabContentsArray)
			{
				tabContent.Refresh();
			}
		}
		
	}

	public void UpdateForSpecialMode(string mode){
	}

	public void ClearSpecialMode(){
	
		StoreTabContentsRadio[] tabContentsArray = tabContentsRoot.GetComponentsInChildren<StoreTabContentsRadio>(true);
		foreach (StoreTabContentsRadio tabContent in tabContentsArray)
		{
			tabContent.ClearSpecialMode();
		}

	}
}
