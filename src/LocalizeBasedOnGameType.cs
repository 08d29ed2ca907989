using System;
using UnityEngine;

/// <summary>
/// Simpler version of NGUI's Localize script in that it just does a straightforward replacement of a
/// label's text. Also changes the label in real time when localization is changed.
/// </summary>

public class LocalizeBasedOnGameType : MonoBehaviour
{
	public UILabel label;
	[Serializable]
	public class LocalizeSet
	{
		public string key;
		public Solitaire.GameType currentGameType;
	}
	
	// Localization key for the text
	public LocalizeSet[] localizationSets;
	
	// Re-localize the label when the localization changes
	void OnLocalize (Localization loc) { Localize(); }
	
	// Localize the label whenever it is enabled
	void OnEnable () { Localize(); }
	
	void Localize ()
	{
		//get game type
		for(int i=0;i<localizationSets.Length;i++)
		{
			if(Solitaire.gameType == localizationSets[i].currentGameType)
			{
				label.text = Localization.Localize(localizationSets[i].key,string.Empty);
			}
		}
	}
}
