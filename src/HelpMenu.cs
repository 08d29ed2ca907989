using UnityEngine;

public class HelpMenu : MonoBehaviour {
	public UILabel helpBetLabel;
	public int helpBetAmount;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		helpBetLabel.text = helpBetAmount.ToString();
	}
}
