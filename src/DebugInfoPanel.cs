/*
 * Builds an on-screen list of diagnostic labels: screen size and aspect ratio, elapsed time,
 * language and culture, loaded UIFonts, and ad state. Each entry is a clone of the hidden template
 * label, stored in infoLabels under its display name. AddInfo creates an entry, and UpdateInfo
 * rewrites its text, creating it first if it is missing. Start adds the entries and Update
 * refreshes all of them every frame, repositioning the table after each pass. Clear destroys every
 * clone and empties the dictionary.
 */
using UnityEngine;
using System.Collections.Generic;


public class DebugInfoPanel : MonoBehaviour
{
	[SerializeField]
	public UILabel        		label;
	[SerializeField]
	public UITable        		table;
	
	/// <summary>
	/// Found once in Start; LanguageInfo reads its currentLanguage on every refresh.
	/// </summary>
	private 		Localization localization;
	
	protected string infoText = string.Empty;
	
	/// <summary>
	/// Keyed by the display name passed to AddInfo, with one cloned label per key.
	/// </summary>
	protected Dictionary<string, UILabel>	infoLabels = new Dictionary<string, UILabel>();
	
	void    Start ()
	{
		this.localization = FindObjectOfType(typeof(Localization)) as Localization;
		
		// The template stays hidden; AddInfo shows only the clones made from it.
		NGUITools.SetActive(this.label.gameObject, false);
		
		UpdateInfo("Screen Size",ScreenInfo(),true);
		
		AddInfo("Time Since Start",Time.time.ToString("n2"),false);
		
		AddInfo("System Language Info",this.LanguageInfo(),true);
		AddInfo("Font Info",this.FontInfo(),true);
		AddInfo ("Video Ad Info", this.VideoAdInfo(), false);
		AddInfo ("Ads Info", this.AdInfo(), true);
		
		this.table.Reposition();
	}
	
	void Update()
	{
		// Update passes different showName flags than Start, so some entries change their prefix
		// after the first frame. For example, the time entry gains its "Time Since Start : "
		// header.
		this.UpdateInfo("Screen Size",this.ScreenInfo(),true);
		this.UpdateInfo("Time Since Start",Time.time.ToString("n2"),true);
		this.UpdateInfo("System Language Info",this.LanguageInfo(),true);
		this.UpdateInfo ("Font Info", this.FontInfo(), true);
		this.UpdateInfo ("Video Ad Info", this.VideoAdInfo(), false);
		this.UpdateInfo ("Ads Info", this.AdInfo(), false);
		
		this.table.Reposition();
	}
	
	private string VideoAdInfo()
	{
		return "[44ffff]%%%%%%% VIDEOS INFO %%%%%%%[-] \n"+
			" AdsWrapper.videoRewardsAvailable(): " + AdsWrapper.VideoRewardsAvailable() + " ... \n" +
				" ***** Application.isEditor: " + Application.isEditor + "\n"+
				" ***** AdsWrapper.IsPurchaser(): " + AdsWrapper.IsPurchaser() + "\n"+
				" ***** AdsWrapper.videoRewardsCount: " + AdsWrapper.videoRewardsCount + "\n"+
				" SponsorPayPluginManager.OffersAvailable: " + SponsorPayPlugin.OffersAvailable;
	}
	
	private string AdInfo ()
	{
		return "[["+	"44ffff]####### ADS INFO #######[-] \n"+ 
			" AdsWrapper.initialized: " + AdsWrapper.initialized + "\n"+
				" AdsWrapper.gamesPlayed (no-win spins): " + AdsWrapper.gamesPlayed + "\n"+
				" AdsWrapper.gamesToShowInterstitials: " + AdsWrapper.GamesToShowInterstitials + "\n"+
				"$%$%$%$%$%$%$%$%$%$%$ AdsWrapper.InterstitialOOCEnabled(): " + AdsWrapper.InterstitialOOCEnabled() + "\n"+
				" AdsWrapper.InterstitialAdsEnabled(): " + AdsWrapper.InterstitialAdsEnabled() + " ... \n"+
				" ~~~~~ AdsWrapper.initialized: " + AdsWrapper.initialized + "\n"+
				" ~~~~~ AdsWrapper.IsPurchaser(): " + AdsWrapper.IsPurchaser() + "\n"+
				" ~~~~~ NoAdsPurchaseManager.PurchasedRemoveAds: " + RemoveAdsPurchasedHandler.PurchasedRemoveAds + "\n"+
				" ~~~~~ AdsWrapper.specificGameLogic() [FEATURE LOCKER 'ADS']: " + AdsWrapper.CanShowAds() + "\n" +
				"App.Player.TotalPurchase: " + App.Player.TotalPurchase +"\n";
	}
	
	private string ScreenInfo ()
	{
		// For a 1920 by 1080 screen this gives "1920x1080 [999999]AR: 1.778[-]", with the ratio
		// grey through NGUI colour markup.
		return Screen.width.ToString()+"x"+Screen.height.ToString() + " [999999]AR: " + ((float)Screen.width/(float)Screen.height).ToString("n3") + "[-]";
	}
	
	private string FontInfo ()
	{
		// FindObjectsOfTypeAll also returns fonts that are loaded but not placed in the scene, and
		// the count heads the list.
		var AllFonts = Resources.FindObjectsOfTypeAll(typeof(UIFont));
		var fontText = "\nUIFonts (" + AllFonts.Length + ")\n ";
		foreach(UIFont font in AllFonts)
		{
			// Dynamic fonts are tagged first; otherwise any font with a replacement is tagged as a
			// reference.
			if (font.isDynamic)
			{
				fontText += "[ffccdd]" + font.name + "(dynamic)[-]\n";
			}
			else if (font.replacement != null)
			{
				fontText += "[bbbbcc]" + font.name + "(ref)[-]\n";
			}
			else
			{
				fontText += font.name + "\n";
			}
		}
		return fontText;
	}
	
	public void DebugInfoPanelInitialRefresh ()
	{
		UpdateInfo("Screen Size",ScreenInfo(),true);
		
		UpdateInfo("Time Since Start",Time.time.ToString("n2"),false);
		
		// Font Info already exists after Start, so this AddInfo logs an error and leaves that
		// label unchanged.
		AddInfo ("Font Info", this.FontInfo(), true);
		UpdateInfo ("Video Ad Info", this.VideoAdInfo(), false);
		UpdateInfo ("Ads Info", this.AdInfo(), true);
	}
	
	private string LanguageInfo ()
	{
		return "\nSystem Language : " + Application.systemLanguage.ToString() + 
				"\n System CultureInfo : " + System.Globalization.CultureInfo.CurrentCulture.Name + " / " + System.Globalization.CultureInfo.CurrentCulture.Parent.Name +
				"\n System CurrentUICulture : " + System.Globalization.CultureInfo.CurrentUICulture.Name +
				"\n PlayerPrefs i18n: " + PlayerPrefs.GetString("i18n") +
				"\n Localization: " + this.localization.currentLanguage;
	}
	
	private string GetActiveWindows()
	{
		return "[999999]Active windows: [-]" + AbstractWindowsManager.Instance.DebugGetActiveWindowsCount() + "\n" +
				"[999999]Queued Windows: [-]" + AbstractWindowsManager.Instance.DebugGetQueuedWindowsCount() + "\n" +
				"[5555ff]"+AbstractWindowsManager.Instance.DebugGetCurrentWindowName() + "[-]\n" + 
				AbstractWindowsManager.Instance.DebugGetQueuedWindowsList();
	}
	
	public void AddInfo(string name,string text = "", bool showName = true)
	{
		if (infoLabels.ContainsKey(name))
		{
			Debug.LogError("AddInfo() : info label " + name + " already exists. Not adding twice.");
			return;
		}
		
		// The clone goes under the template's own parent, so it lands in the same table.
		GameObject clon		= NGUITools.AddChild(this.label.transform.parent.gameObject, this.label.gameObject);
		
		// The zero-padded count prefix names objects in insertion order, for example the third
		// entry becomes "0002 Font Info".
		clon.name		= infoLabels.Count.ToString("0000 ") + name;
		
		UILabel nLabel	= clon.GetComponent<UILabel>();
		NGUITools.SetActive (clon.gameObject, true);
		
		if (showName)
		{
			nLabel.text = "[44ffff]" + name + " : [-]" + text;
		}
		else
		{
			nLabel.text = text;
		}
		
		nLabel.MakePixelPerfect ();
		
		infoLabels.Add(name, nLabel);
	}
	
	protected void UpdateInfo(string name,string text, bool showName = true)
	{
		if (!infoLabels.ContainsKey(name))
		{
			// AddInfo always shows the name here, but the lines below overwrite the text using
			// this call's showName.
			AddInfo(name,text);
		}
		
		UILabel nLabel = infoLabels[name];
		
		if (showName)
		{
			nLabel.text = "[44ffff]" + name + " : [-]" + text;
		}
		else
		{
			nLabel.text = text;
		}
		
	}
	
	public void Clear ()
	{
		foreach(string key in this.infoLabels.Keys)
		{
			// Labels already destroyed elsewhere compare equal to null in Unity, so they are
			// skipped.
			if (this.infoLabels[key] != null)
			{
				Destroy(this.infoLabels[key].gameObject);
			}
		}
		this.infoLabels.Clear ();
		
		// The table is repositioned so it no longer reserves space for the removed labels.
		table.Reposition ();
	}
	
}
