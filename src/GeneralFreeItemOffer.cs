using UnityEngine;

public class GeneralFreeItemOffer : MonoBehaviour {
	
	public GameObject freeItem;
	public GameObject normalItem;
	private int gotFreeAlready= 1;
	
	// Use this for initialization
	void Start () {
		
		//store, a check to see if we got this item for free already
		gotFreeAlready = PlayerPrefs.GetInt("GotFreeItemAlready");
		
		SetFreeItemButtonState();
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public bool isFreeOfferAvailable(){
		
		if( gotFreeAlready == 1){
			
			Debug.Log ("Free offer has been spent...");
			return false;
		}
		
		Debug.Log ("Free offer available!");
		return true;
		
	}
	
	public void ActivatedFreeItem(){

		PlayerPrefs.SetInt("GotFreeItemAlready", 1);
		gotFreeAlready = 1;
		
		SetFreeItemButtonState();

	}
	
	private void SetFreeItemButtonState(){
		//turn off real daub button, turn on free daub button
		if (gotFreeAlready == 1)
		{
			NGUITools.SetActive(normalItem, true);
			NGUITools.SetActive(freeItem, false);
		}
		else
		{
			NGUITools.SetActive(freeItem, true);
			NGUITools.SetActive(normalItem, false);
		}
	}
}
