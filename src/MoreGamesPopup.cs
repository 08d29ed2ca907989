/*
 * Fills a grid with a fixed pool of ten game tiles and opens the chosen game's package when a tile
 * is clicked. Tiles are created once, on the first enable or data-ready. RefreshItems then gives
 * the i-th package to the i-th tile and hides tiles beyond the list. Enabling forces landscape,
 * keeping right-landscape if already in it. Closing may open the bonus-collect window and restores
 * the preferred orientation in MainScene.
 */
using UnityEngine;
using System.Collections.Generic;
using pririto.plugins;

public class MoreGamesPopup : MonoBehaviour {
	[SerializeField]
	private UIGrid moreGamesGrid;
	[SerializeField]
	private GameObject moreGamesItemPrefab;
	private List<MoreGamesItem> itemsToGenerate;
	
	private int moreGameSize = 10;
	[HideInInspector]
	public bool showBonusCollect;

	void Awake(){
		NotificationCenter.DefaultCenter.AddObserver (this, "MoreGamesItemClick");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		
	}

	void OnEnable()
	{
		// With no packages, enable returns before creating tiles or changing orientation.
		if (InstalledAppsPlugin.PackagesToCheck.Length <= 0) {
			return;
		}

		if (itemsToGenerate == null) {
			CreateMoreGameItems ();
		} 

		RefreshItems ();

		if(Screen.orientation == ScreenOrientation.LandscapeRight)
		{
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
		else
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		MonoSingleton<ScreenRecognizer>.Instance.HandleNewOrientation(ScreenRecognizer.Orientation.LANDSCAPE, false);
	}
	
	void OnDataReady()
	{
		if (itemsToGenerate == null) {
			CreateMoreGameItems ();
		}
		RefreshItems();
	}
	
	void CreateMoreGameItems() {
		itemsToGenerate = new List<MoreGamesItem> ();
		for (int i = 0 ; i < moreGameSize; i++)
		{	
			GameObject f = Instantiate(moreGamesItemPrefab) as GameObject;
			// Zero-pads single digits so the names sort in order: i = 3 gives MoreGamesItem03.
			f.name = "MoreGamesItem" + (i < 10 ? "0": string.Empty) + i.ToString();
			f.transform.parent = moreGamesGrid.transform;
			f.transform.localPosition = new Vector3(0,0,-10f);
			f.transform.localScale = new Vector3(1f,1f,1f);
			moreGamesGrid.repositionNow = true;
			MoreGamesItem moreGamesItem = f.GetComponent<MoreGamesItem>();
			// Instances lacking MoreGamesItem are still parented to the grid but are not tracked
			// or refreshed.
			if (moreGamesItem != null) {
				itemsToGenerate.Add(moreGamesItem);
			}
		}
	}
	
	void MoreGamesItemClick(Notification n) {
		string packageName = (string) n.data["packageName"];
		InstalledAppsPlugin.OpenApp(packageName, "utm_source=networkbonus");
	}
	
	void RefreshItems () {
		// Packages beyond the tenth tile are not shown.
		for (int i = 0; i < itemsToGenerate.Count; i++) {
			itemsToGenerate[i].gameObject.SetActive(true);
			if (i < InstalledAppsPlugin.PackagesToCheck.Length) {
				itemsToGenerate[i].SetParams(InstalledAppsPlugin.PackagesToCheck[i]);
			} else {
				itemsToGenerate[i].gameObject.SetActive(false);
			}
		}
	}
	
	void ClosePopup() {
		if (showBonusCollect) {
			showBonusCollect = false;
			ConnectionlessPopupManager.EnableWindow<PostLoadCollectBonus>(128, true);
		}
		
		if (Application.loadedLevelName == "MainScene")
		{
			MonoSingleton<ScreenRecognizer>.Instance.SetPreferredOrientation();
		}
	}
}
