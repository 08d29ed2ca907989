/*
*	TARGET :	any game where we wanted to add info about more games
* 			Note to show the bonus. However this script as it is
* 			should work with any type of info.
*
*	USE:	Just attach it to an UILabel component, it will automatically
* 		refresh the the text based on expected bonus on each game installed.
*		Text displayed will be totalamount/# to install more games
* 	FORMAT: <Amount of bonus> / For <#> More Games
*/

using UnityEngine;

public class UIMoreGamesBonusMiniLabel : MonoBehaviour {

	public UILabel bonusLabel;
	public UILabel installedLabel;
	public UILabel infoLabel;

	/// <summary>
	/// Subscribe to delegate.
	/// </summary>
	void Awake()
	{
		MoreGamesBonusManager.refreshRatio += Refresh;
	}

	/// <summary>
	/// Refresh the label.
	/// </summary>
	void OnEnable()
	{
		Refresh();
	}



	/// <summary>
	/// Unsubscribe to delegate.
	/// </summary>
	void OnDestroy()
	{
		MoreGamesBonusManager.refreshRatio -= Refresh;
	}

	/// <summary>
	/// Refresh the Text value to be displayed.
	/// </summary>
	void Refresh()
	{
		if ( bonusLabel)
			bonusLabel.text = MoreGamesBonusManager.GetTotalBonus().ToString( "#,##0");

		if ( installedLabel)
			installedLabel.text = Localization.Localize("for_upper","FOR") +" "+ MoreGamesBonusManager.GamesInstalledRatio +" "+Localization.Localize("games_upper","GAMES");

		if ( infoLabel)
			infoLabel.text = MoreGamesBonusManager.amountPerInstall.ToString( "#,##0") +" "+ Localization.Localize("each_game_installed_upper","EACH GAME INSTALLED");

		if ( infoLabel && MoreGamesBonusManager.AllInstalled)
			NGUITools.SetActive(infoLabel.gameObject, false);

	}
}
