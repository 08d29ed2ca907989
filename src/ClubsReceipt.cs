/*
 * When enabled, logs its contribution amount and condition, then immediately deactivates its own
 * GameObject.
 */
using UnityEngine;

public class ClubsReceipt : MonoBehaviour {
	public int contributionAmount;
	public ContributionCondition contributionCondition;
	
	void OnEnable(){
		Debug.LogError("CLUBS RECEIPT - " + contributionAmount + " " + contributionCondition);
		Debug.LogError("CLUBS RECEIPT DONE");
		
		NGUITools.SetActive(gameObject, false);
	}
}
