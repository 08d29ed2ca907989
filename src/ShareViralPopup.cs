/*
 * Share popup for Facebook or Pinterest, picked by the static Mode. Init finds the window and
 * requests the viral image, which is kept in a static texture that Start assigns. DoShare opens
 * the Facebook dialog or, for Pinterest, forces portrait and calls PinIt. The plugin's
 * NativeCallback and the app's return from pause then close the popup and restore orientation.
 */
using UnityEngine;
using System;

public class ShareViralPopup : MonoBehaviour
{
	public static bool imageSuccess = false;
	private static Texture2D _downloadTexture;

	public UITexture texture;
	public GameObject PinterestButton;
	public GameObject FacebookButton;

	[SerializeField] private GameObject PinterestExplanation;	
	[SerializeField] private GameObject FacebookExplanation;
	
	public static string Mode = "pinterest";
	
	private UISavedLayoutType savedLayout;
	
	private bool hasLaunched = false;

	// Use this for initialization
	void Start ()
	{
		texture.mainTexture = _downloadTexture;
	}
	
	void OnEnable()
	{
		// In pinterest mode the window hides itself when enabled, so the toggles below apply only
		// in other modes: facebook shows its own button and explanation, and any other value hides
		// all four.
		if(Mode == "pinterest"){
			NGUITools.SetActive(gameObject, false);
			return;
		}
		NGUITools.SetActive(PinterestButton,	Mode == "pinterest");
		NGUITools.SetActive(FacebookButton,		Mode == "facebook");
		NGUITools.SetActive(PinterestExplanation,	Mode == "pinterest");
		NGUITools.SetActive(FacebookExplanation,	Mode == "facebook");
	}

	public static void Init()
	{
		ShareViralPopup window = ConnectionlessPopupManager.
			GetWindow<ShareViralPopup>();
		
		if((null != window))
		{
			window.init();
		}
	}
	
	public void init()
	{
		// Appending the current tick count gives each request a different URL.
		string imageURL = App.Config.GetServerURL() + App.Config.twitterViralImage + "&v=" + DateTime.UtcNow.Ticks.ToString();
		
		string imageLocalFileName = "lol.png";
		
		pririto.net.ImageRequest r = new pririto.net.ImageRequest(imageURL, imageLocalFileName, onImageLoaded, false, false, true);
		
		// Image was local and ready on Initation
		if(pririto.net.ImageRequest.ImageInLocal(imageLocalFileName))
		{
			onImageLoaded(r.imageTexture);
			return;
		}
	}

	public void onImageLoaded(Texture2D t)
	{
		// A null texture leaves the earlier texture and imageSuccess as they were.
		if(null == t){ return;}
		
		_downloadTexture = t;
		imageSuccess = true;
	}

	private void DoShare()
	{
		if(Mode == "facebook"){
			FacebookPlugin.ShareDialog();
			NGUITools.SetActive(gameObject, false);
			return;
		}

		if(Mode == "pinterest"){
			
			// Saved so closePopup can tell whether the layout was portrait before PinIt.
			savedLayout = UISavedLayoutsManager.currentLayoutType;;

			string imageURL = App.Config.GetServerURL() + App.Config.pinterestViralImage + "&v=" + DateTime.UtcNow.Ticks.ToString();
			string description = App.Config.pinterestViralText + " " + App.Config.recommenderUrl;
			
			Screen.orientation = ScreenOrientation.Portrait;
			PinterestPlugin.PinIt(App.Config.recommenderUrl, imageURL, description);
			return;
		}

	}
	
	//this gets called by the PinterestPlugin
	private void NativeCallback(string message)
	{
		if(message == "complete")
		{
			hasLaunched = true;
			Debug.LogError("NativeCallback for PinterestPlugin returned success!");
		}
		else
		{
			Debug.LogError("NativeCallback for PinterestPlugin returned message: " + message);
			closePopup();
		}
	}
	
	void OnApplicationPause(bool pauseState)
	{
		Debug.Log("PinterestPopup::OnApplicationPause(" + pauseState + ") hasLaunced = " + hasLaunched);
		
		// hasLaunched is set only by a complete callback, so the first resume after that closes
		// the popup once.
		if(hasLaunched && !pauseState)
		{
			hasLaunched = false;
			closePopup();
		}
	}
	
	private void closePopup()
	{	
		if(gameObject.activeSelf && Mode == "pinterest"){
			// From a saved portrait layout, orientation goes to LandscapeLeft before AutoRotation.
			if(savedLayout == UISavedLayoutType.Portrait){
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
			Screen.orientation = ScreenOrientation.AutoRotation;
		}
		NGUITools.SetActive(gameObject, false);
	}
}
