/*
 * Holds one display per powerup kind and shows how many of each were just granted. Callers find a
 * display by id and add to its receipt count before the window is shown. Enabling repaints each
 * display and runs the feature checks, and disabling zeroes every count so the next receipt starts
 * fresh.
 */
using UnityEngine;
using System.Collections.Generic;
public class PowerupsReceipt : MonoBehaviour {
	private static PowerupsReceipt instance;
	
	[SerializeField]
	private PowerupDisplay []displays = new PowerupDisplay[5];
	
	public static PowerupsReceipt Instance {
		get {
			if(null == instance) {
				instance = FindObjectOfType(typeof(PowerupsReceipt)) as PowerupsReceipt;
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Linear search for the first matching id; returns null when no display has it.
	/// </summary>
	public PowerupDisplay GetPowerupDisplayFromID(string id) {
		PowerupDisplay result = null;
		for(int i = 0; i < displays.Length; i++) {
			if(displays[i].GetId() == id) {
				result = displays[i];
				break;
			}
		}
		return result;
	}
	
	public FeatureCreeper[] creepers;
	void OnEnable() {
		Dictionary<string, object> receiptSummaries = new Dictionary<string, object>();
		
		for(int i = 0; i < displays.Length; i++) {
			displays[i].Repaint(displays[i].ReceiptCount);
			receiptSummaries.Add(displays[i].GetId(), displays[i].ReceiptCount);
		}
		checkCreepers();
	}
	void checkCreepers(){
		foreach(FeatureCreeper creeper in creepers){
			creeper.doFeatureCheck(true);
		}
	}
	
	void OnDisable() {
		ResetReceiptCount();
	}
	
	public void ResetReceiptCount() {
		for(int i = 0; i < displays.Length; i++) {
			displays[i].ReceiptCount = 0;
		}
	}
}
