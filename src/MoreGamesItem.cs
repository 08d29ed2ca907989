/*
 * Displays one game tile in the more-games list. SetParams fills the title, stores the package
 * name, loads the icon and applies play or install styling. A click posts MoreGamesItemClick with
 * the package name, but only after the icon texture has been applied, and only once until
 * CheckInstallation resets the guard.
 */
using UnityEngine;
using System.Collections;
using pririto.net;
using pririto.plugins;

public class MoreGamesItem : MonoBehaviour {
	public UITexture texture;
	public UICarouselDraggableItem MCDraggable;
	public UITexture radialLight;
	public UISprite fluorescent;

	[HideInInspector]
	bool hasClicked = false;
	string packageName;
	bool isSetUp = false;
	int ghostNumber = 0;
	bool imageLoaded;

	public GameObject colliderObject;
	public GameObject playButtonUI;
	public GameObject installButtonUI;
	public UILabel gameTitle;
	public GameObject comingSoon;

	public Color playColor = Color.green;
	public Color installColor = Color.yellow;

	void OnButtonClick(GameObject sender=null)
	{
		Debug.Log ("MoreGamesItem - OnButtonClick "+packageName);
		if (!hasClicked && isSetUp)
		{
			hasClicked = true;
			NotificationCenter.DefaultCenter.PostNotification (this, "MoreGamesItemClick", new Hashtable {{"packageName", packageName}});
		}
	}	

	public void SetParams(InstalledAppsPlugin.GameApp gameApp)
	{
		SetLabel(gameApp.GetGameName ());
		packageName = gameApp.GetPackageName ();
		LoadAsset(gameApp.GetAssetName ());
		CheckInstallation(gameApp.isInstalled);
	}

	void LoadAsset (string _assetName) {
		string url = "https://cdn.velvavia.example/network_games/" + _assetName;
		string cacheKey = "networkgameicon" + _assetName;
		// Icons are cached under a key built from the asset name. A cache miss starts a remote
		// request with OnImageLoaded as its callback; a hit loads the icon locally only if no
		// image has arrived yet.
		if (!ImageRequest.ImageInLocal(cacheKey)) {
			Debug.Log("Loading remote " + cacheKey);
			NGUITools.SetActive(comingSoon, false);
			
			ImageRequest request = new ImageRequest(url, cacheKey, OnImageLoaded, false, false, true);
		} else if (_assetName != null) {
			if (!imageLoaded) {
				Debug.Log("Loading local " + cacheKey);
				NGUITools.SetActive(comingSoon, false);
				
				OnImageLoaded (ImageRequest.LoadLocally(url, cacheKey));
			}
		}
	}
	
	void OnImageLoaded (Texture2D t) {
		// Marked loaded even when the texture is null, which stops later local loads from
		// retrying.
		imageLoaded = true;
	    if (t == null) {
			return;
		}
		
		if (texture != null) {
			texture.mainTexture = t;
			texture.enabled = true;
			isSetUp = true;
		}
		else {
			// Counts callbacks that arrive with no texture assigned. In that case isSetUp stays
			// false, so the tile ignores clicks.
			ghostNumber++;
			Debug.LogError("Detected zombie ghost object " + ghostNumber + " time(s), this is OK but potential fix in VPoker as of 09 Mar 2015. Ask Alex/Jordan.");
		} 
	}
	
	public void SetLabel(string gameName)
	{
		// gameName must be non-null, since ToUpper is called on it.
		gameTitle.text = gameName.ToUpper ();
	}

	void SetColor(bool isInstalled)
	{
		// Unity's object truthiness lets unassigned glow widgets be skipped.
		if (radialLight) {
				radialLight.color = isInstalled ? playColor : installColor;
		}
		if (fluorescent) {
				fluorescent.color = isInstalled ? playColor : installColor;
		}
	}

	public void CheckInstallation(bool isInstalled)
	{

		// Resets the click guard so the tile can be clicked again after each refresh.
		hasClicked = false;
		SetColor(isInstalled);
		NGUITools.SetActive(playButtonUI, isInstalled);
		NGUITools.SetActive(installButtonUI, !isInstalled);
	}
}
