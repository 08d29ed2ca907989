/*
 * Lets the player pick free, portrait or landscape orientation and shows the localized name of the
 * current pick. On enable the label follows ScreenRecognizer's current orientation index; a
 * selection turns the orientation through ScreenRecognizer's static and singleton calls and then
 * updates the label.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Changes the device screen orientation setting and updates the selected orientation mode
/// </summary>
public class ScreenOrientationOption : MonoBehaviour {

	/// <summary>
	/// Values are 0, 1 and 2 and are cast to and from plain ints, so their order must match the
	/// indices used by ScreenRecognizer and the selection source.
	/// </summary>
	public enum ScreenOption {
		NONE,
		PORTRAIT,
		LANDSCAPE
	}

	#region Fields
	/// <summary>
	/// Values are localization keys looked up in UpdateSelection.
	/// </summary>
	private Dictionary<ScreenOption, string> ScreenOptionPrettyNames = new Dictionary<ScreenOption, string>() {
			{ ScreenOption.NONE,         "orientation_none" },
			{ ScreenOption.PORTRAIT,     "orientation_portrait" },
			{ ScreenOption.LANDSCAPE,    "orientation_landscape" }
	};

	[SerializeField] UILabel selectedLabel;

	private ScreenOption currentOption;
	#endregion

	#region Methods
	void OnEnable() {
		// The cast assumes OrientationIndex uses ScreenOption's numbering; an index missing from
		// the name table makes the dictionary lookup throw.
		UpdateSelection((int)ScreenRecognizer.OrientationIndex);
	}

	private void onSelectedScreenOption(int selection) {
		// Any other integer changes no orientation here, but UpdateSelection still casts it and
		// the name lookup throws.
		switch(selection) {
			case (int)ScreenOption.NONE:
				ScreenRecognizer.TurnOrientation(ScreenRecognizer.Orientation.BOTH);
				MonoSingleton<ScreenRecognizer>.Instance.HandleNewOrientation(ScreenRecognizer.Orientation.BOTH, true);
				break;
			case (int)ScreenOption.PORTRAIT:
				ScreenRecognizer.TurnOrientation(ScreenRecognizer.Orientation.PORTRAIT);
				MonoSingleton<ScreenRecognizer>.Instance.HandleNewOrientation(ScreenRecognizer.Orientation.PORTRAIT, true);
				break;
			case (int)ScreenOption.LANDSCAPE:
				ScreenRecognizer.TurnOrientation(ScreenRecognizer.Orientation.LANDSCAPE);
				MonoSingleton<ScreenRecognizer>.Instance.HandleNewOrientation(ScreenRecognizer.Orientation.LANDSCAPE, true);
				break;
		}
		//Force landscape orientation if the player changed it outside MainScene
		if(Application.loadedLevelName != "MainScene") {
			// Outside MainScene landscape is applied again after the choice, passing false as the
			// second argument, while the label still shows the player's selection.
			ScreenRecognizer.TurnOrientation(ScreenRecognizer.Orientation.LANDSCAPE);
			MonoSingleton<ScreenRecognizer>.Instance.HandleNewOrientation(ScreenRecognizer.Orientation.LANDSCAPE, false);
		}	

		UpdateSelection(selection);
	}

	private void UpdateSelection(int selection) {
		currentOption = (ScreenOption)selection;

		selectedLabel.text = Localization.Localize(ScreenOptionPrettyNames[currentOption], string.Empty);
	}
	#endregion
}
