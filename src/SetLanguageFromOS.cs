/*
 * Picks the Localization language from the phone, or the "i18n" preference when set, at Start, and again when the
 * app resumes with a changed preference. A name in the form "pt-BR" is matched as a whole, a plain
 * name by its language part, and "en" is used when nothing matches. Awake also shows or hides the
 * language selection object.
 */
using UnityEngine;
using System.Globalization;
using System.Text.RegularExpressions;

[RequireComponent(typeof(Localization))]
public class SetLanguageFromOS : MonoBehaviour
{	
	public 	       GameObject 	languageSelection;
	
	public    bool		disableLanguageSelection = true;
	   		  string 	Language = "en";
	          string 	previousLanguage = string.Empty;
	  private	Localization	localization = null;
	
	/// <summary>
	/// Two lowercase letters, a hyphen, then two or three uppercase letters; IsMatch isn't
	/// anchored, so the pattern may sit anywhere in the name.
	/// </summary>
	private string[] complexLanguagePatterns = {"[a-z]{2}-[A-Z]{2}[A-Z]?"};
	private string[] matchingRegexes = {"{0}-[A-Z]{{2}}[A-Z]?"};
		
	private void 	Awake () 
	{
		localization = this.gameObject.GetComponent<Localization>();
		// check game object selection 
		if (languageSelection == null)
		{
			return;
		}
		
		// The selection is shown only when disableLanguageSelection is off, but the editor always
		// shows it.
		bool activate = true;
		if (disableLanguageSelection)
		{
			activate = false;
		}
		
		// if editor show always
		if (Application.isEditor)
		{
			activate = true;	
		}
		
		NGUITools.SetActive(languageSelection, activate);
	}
	
	private void 	Start () 
	{
		// set the language
		SetupLanguage();
	}
	
	public void 	NextLanguage () 
	{
		// search for next language
		int index = 0;
		
		for (int i = 0; i < Localization.instance.languages.Length; i ++)
		{
		    if (Localization.instance.languages[i].name == Localization.instance.currentLanguage)
		    {
				// Takes the language one past the current one and wraps through the modulo below;
				// if the current name isn't found, the first language is chosen.
				index = i + 1;
			}
		}		
		
		Localization.instance.currentLanguage = Localization.instance.languages[index % Localization.instance.languages.Length].name;
		Debug.Log("Set Language to " + Localization.instance.currentLanguage);
	}
	
	private void 	SetLanguage (string useLanguage)
	{
		PlayerPrefs.SetString ("Language", useLanguage);		
		localization.startingLanguage = useLanguage;
		localization.currentLanguage = useLanguage;
		Language = useLanguage;
	}
	
	public 	void 	SetupLanguage ()
	{
		if (!localization)
		{
			localization = this.gameObject.GetComponent<Localization>();
		}
			
		string locale = CultureInfo.CurrentCulture.Name;
		
		// check for user preferences
		locale = PlayerPrefs.GetString("i18n", locale);
		
		//	need to convert chinese formats to the two new official codes
		if(locale == "zh-Hans")
		{
			locale = "zh-CN";	
		}
		else if(locale == "zh-Hant")
		{
			locale = "zh-TW";
		}

		string checklanguage = checkIfLanguageExists(locale);
		
		if (checklanguage == null)
		{ 
			checklanguage = "en";
		}

		// abort if same language is already set
		if (checklanguage.Equals(previousLanguage))
		{ 
			return;
		}
		
		previousLanguage = checklanguage;
		SetLanguage(checklanguage);
	}
	
	private string checkIfLanguageExists (string name)
	{		
		bool iscomplex = complexLanguageIndex(name) >= 0 ? true : false;
		string baselanguage = name;
		string languageCode = string.Empty;	
		
		// Example: "pt-BR" splits into "pt" and "BR"; a plain name keeps an empty code, so no
		// hyphenated language can match it.
		if (iscomplex)
		{			
			// decompose complex local
			MatchCollection mc = Regex.Matches (name, "([a-z]{2})-([A-Z]{2}[A-Z]?)");	
			baselanguage = mc [0].Groups [1].Value;		
			languageCode = mc [0].Groups [2].Value;
		}
		
		string useLanguage = null;
		
		// The last matching entry wins; a plain "pt" entry also matches "pt-BR" through its base
		// part.
		for (int i = 0; i < localization.languages.Length; i ++)
		{
			int index = complexLanguageIndex(localization.languages[i].name);
			
			if (index >= 0)
			{
				if (localization.languages[i].name == baselanguage + "-" + languageCode)
				{
					useLanguage = localization.languages[i].name;
				}
			}
			else
			{
				if (baselanguage == localization.languages[i].name)
				{
					useLanguage = localization.languages[i].name;
				}
			}
		}

		return useLanguage;
	}	
	
	private int complexLanguageIndex (string locale)
	{		
		for (int i = 0; i < complexLanguagePatterns.Length; i ++)
		{			
			if (Regex.IsMatch(locale, complexLanguagePatterns[i]))
			{
			  return i;
			}
		}

		return -1;
	}
	
	private void OnApplicationPause(bool pause)
	{
		// Runs again only when the preference differs from the language last applied.
		if (!pause && PlayerPrefs.GetString("i18n") != Language)
		{
			SetupLanguage();
		}
	}
}
