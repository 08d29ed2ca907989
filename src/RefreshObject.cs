/*
 * On each purchase-completed notification, deactivates eggCoop and reactivates it half a second
 * later, which cycles its disable and enable handlers.
 */
using UnityEngine;

public class RefreshObject : MonoBehaviour {

	public GameObject eggCoop;
	// Use this for initialization
	void Start () 
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnPurchaseCompleted");
	}

	void OnPurchaseCompleted()
	{
		eggCoop.SetActive(false);
		Invoke("EnableObject", 0.5f);
	}

	void EnableObject()
	{
		eggCoop.SetActive(true);
	}
}
