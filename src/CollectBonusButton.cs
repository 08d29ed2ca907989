/*
 * Hidden in the player's first session; otherwise it shows the text group each frame when the
 * login bonus is collectable and the countdown group when it is not.
 */
using UnityEngine;
using pririto.solitaire;

public class CollectBonusButton : MonoBehaviour {
	
	public GameObject TextLabelGrp;
	public GameObject TimerLabelGrp;

	void Start () 
	{
		if (App.Player.Properties.isFirstSession)
			NGUITools.SetActive(gameObject, false);
		else
			NGUITools.SetActive(gameObject, true);
	}
	
	void Update () 
	{
		// Polled every frame, so the swap follows the collect state without any event.
		if(LoginBonus.GetCollectState()){
			NGUITools.SetActive(TimerLabelGrp, false);
			NGUITools.SetActive(TextLabelGrp, true);
		}else{
			NGUITools.SetActive(TimerLabelGrp, true);
			NGUITools.SetActive(TextLabelGrp, false);
		}
	}
	
	private void ShowLoginBonusWindow()
	{
		ConnectionlessPopupManager.EnableWindow<PostLoadCollectBonus>(ConnectionlessWindow.WindowPriority.MEDIUM_3);
	}
}
