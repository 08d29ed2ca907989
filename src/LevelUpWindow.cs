/*
 * Fills a level-up popup with a credit count-up, the new level and a powerup count, and pays those
 * rewards when a CollectLevelReward notification arrives. Either Setup overload stores the values
 * and repaints the labels. The reward itself is granted only by the notification handler, so Setup
 * has to run before that fires or the field defaults are paid.
 */
using UnityEngine;

public class LevelUpWindow : MonoBehaviour {
	public CountUpLabel creditsLabel;
	public UILabel levelLabel;
	public GameObject closeButton;
	
	public CountUpLabel powerupsLabel ;
	
	
	int prevLevel = 1;
	int newLevel = 2;
	
	decimal creditsAwarded = 10;
	int powerupsAwarded = -1;
	
	void Awake(){
		NotificationCenter.DefaultCenter.AddObserver(this, "CollectLevelReward");
	}
	
	/// <summary>
	/// The two-argument form fixes the powerup reward at 3, while the other overload takes it from
	/// the caller.
	/// </summary>
	public void Setup(int creditsAwarded, int newLevel) {
		
		this.newLevel = newLevel;
		prevLevel = newLevel - 1;
		
		this.creditsAwarded = creditsAwarded;
		
		powerupsAwarded = 3; 
		
		Repaint();
	}
	
	public void Setup(int creditsAwarded, int newLevel, int keysAwarded) {
		
		this.newLevel = newLevel;
		prevLevel = newLevel - 1;
		
		this.creditsAwarded = creditsAwarded;
		powerupsAwarded = keysAwarded;
		
		Repaint();
	}
	
		
	void Repaint() {
		
		creditsLabel.targetValue = creditsAwarded;
		
		levelLabel.text = newLevel.ToString();
		
		powerupsLabel.targetValue = powerupsAwarded;
	}
	
	public void ClickedItemToPurchase(string package)
	{
		Debug.Log("Purchase item " + package);
		
		App.Purchases.Purchase(package);
		
		
		NGUITools.SetActive(gameObject, false);
	}
	
	/// <summary>
	/// Invoked by name through the observer registered in Awake. Adds the stored credits and
	/// powerups, then posts UpdatePlayerStats so stat displays refresh.
	/// </summary>
	void CollectLevelReward() {
		Solitaire.Instance.addCreditsIn( creditsAwarded , true);
		Solitaire.AddPowerups(powerupsAwarded, false);
		
		NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
	}
}
