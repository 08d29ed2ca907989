/*
 * Counts club points up on a label after countUpDelay and adds itself to StoreWindowManager; the
 * collect button hides it.
 */
using UnityEngine;

public class StoreClubReceiptDisplay : MonoBehaviour
{
	[SerializeField] private TickUpLabel clubPointsAmount;
	[SerializeField] private UIButton collectButton;
	[SerializeField] private float countUpDelay = 1f;
	
	private void Awake()
	{
		// Subscribed once in Awake, so each click hides the display.
		UIEventListener.Get(collectButton.gameObject).onClick += onCollectButtonClicked;
	}
	
	private void onCollectButtonClicked(GameObject sender)
	{
		NGUITools.SetActive(gameObject, false);
	}
	
	public void ShowPointsGained(int clubPoints)
	{
		clubPointsAmount.TickTo(clubPoints, 0, "#,##0", countUpDelay,TickUpLabel.TickOptions.TickUpOnly);
		StoreWindowManager.Instance.Add(this.gameObject, true);
	}
}
