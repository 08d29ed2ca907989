/*
 * When enabled, shows the first credits package's credit amount as +N; Collected hides the window.
 */
using UnityEngine;

public class OOCWhaleRewardWindow : MonoBehaviour {
	
	[SerializeField] private UILabel creditsLabel;
	
	void OnEnable(){
		if( !!creditsLabel ){
			creditsLabel.text = "+" + PackagesManager.GetPackageByIndex("credits", 0).getInt(PackagesManager.CREDITS);
		}
	}
	
	void OnDisable(){
	}
	
	void Collected(){
		NGUITools.SetActive(this.gameObject, false);
	}

}
