/*
 * Shows the award as "+" and a grouped number, e.g. 2000 as "+2,000". When finished, it pays the
 * player, saves, hides itself and posts UpdatePlayerStats.
 */
using UnityEngine;

public class Level5Award : MonoBehaviour {
	public UILabel awardLabel;
	public int awardLevel = 5;
	public int awardAmount = 2000;
	
	void Start ()
	{
		awardLabel.text = "+" + awardAmount.ToString("n0");
	}
	
	void OnFinished()
	{
		App.Player.AddCredits( awardAmount );
		App.Player.SaveState();
		NGUITools.SetActive( this.gameObject, false );
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
}
