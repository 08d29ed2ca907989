/*
 * Fills the grid with one checkbox per localization language asset and links them into one radio
 * group. The checkbox for the current language starts checked. Clicking a checkbox sets the
 * current language to that child's object name and closes the window a quarter second later.
 */
using UnityEngine;

/// <summary>
/// This script populates the grid with language options.
/// </summary>
[RequireComponent(typeof(UIGrid))]
[AddComponentMenu("Language Selection (Radio Buttons)")]
public class LanguageRadioButtons : MonoBehaviour
{
	UIGrid grid;
	
	public UICheckbox buttonPrefab;
	public Transform windowRoot;
	public UITweener closeTween;
	
	// Use this for initialization
	void Start ()
	{
		grid = GetComponent<UIGrid>();
		
		UpdateLanguages();
	}
	
	// Update the list of languages
	void UpdateLanguages ()
	{		
			
		// Add localized languages
		if (Localization.instance != null && Localization.instance.languages != null)
		{
			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];

				if (asset != null)
				{					
					GameObject child = NGUITools.AddChild(gameObject, buttonPrefab.gameObject);
					// The click handler reads the language back from this object name, so the name
					// must equal the asset name.
					child.name = asset.name;
				
					UICheckbox checkBox = child.GetComponent<UICheckbox>(); 
					
					if(checkBox == null)
					{
						Debug.LogError("Could not find UICheckbox on " + NGUITools.GetHierarchy(child));
					}
					// Using this transform as the radio root groups every created checkbox, so
					// checking one unchecks the others.
					checkBox.radioButtonRoot = this.transform;
				
					if (asset.name == Localization.instance.currentLanguage) 
					{
						checkBox.isChecked = true;
					}

					UILabel labelOnThing = child.GetComponentInChildren(typeof(UILabel)) as UILabel;
					
					if(labelOnThing == null)
					{
						Debug.LogError("Could not find label on " + NGUITools.GetHierarchy(child));
					}
					else
					{
						labelOnThing.text= asset.name;
					}
					
					UIEventListener.Get(child).onClick += onLanguageClicked;
				}
			}
			grid.Reposition(false);
		}
	}
	
	public void onLanguageClicked (GameObject sender)
	{
		
		if (Localization.instance != null) 
		{
			Localization.instance.currentLanguage = sender.name;
		}
		
		// Cancelling first means repeated clicks restart the delay instead of queuing several
		// Close calls.
		CancelInvoke();
		
		// if the table is still visible after a 1/4 second ... close it!
		Invoke("Close",0.25f);
	}
	
	public void Close()
	{
		NGUITools.SetActive(this.windowRoot.gameObject, false);
	}
	
	public void TweenAndClose()
	{
		closeTween.Play(false);
		
		CancelInvoke();
		// Close waits until the reverse tween ends plus 0.1 seconds; a 0.3 second tween closes
		// after 0.4 seconds.
		Invoke("Close",closeTween.duration + 0.1f);
	}
}
