/*
 * Base receipt: when enabled, logs its concrete type and amount, then deactivates its GameObject.
 */
using UnityEngine;

public class PurchaseReceipt : MonoBehaviour{
	public int amount;
	public UILabel amountLabel;
	
	void OnEnable(){
		
		UnityEngine.Debug.LogError(this.GetType().ToString()+ " - " + amount + " ");
		NGUITools.SetActive(gameObject, false);
	}
}
