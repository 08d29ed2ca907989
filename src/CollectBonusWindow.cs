/*
 * Posts a bonus-window update notification every frame while active and records analytics events
 * on open and close. Close deactivates the window through NGUITools, which fires the close event.
 */
using UnityEngine;

public class CollectBonusWindow : MonoBehaviour
{
	public void Close()
	{
        NGUITools.SetActive(gameObject, false);	   
	}
	
	private void Update()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, "BONUS_COLLECT_WINDOW_UPDATE");
	}
	
    private void OnEnable()
    {
		App.Tracker.track(Events.BONUS_COLLECT_OPEN, "OpenedBonusCollect", null);
    }

    private void OnDisable()
    {
		App.Tracker.track(Events.BONUS_COLLECT_CLOSED, "ClosedBonusCollect", null);
    }
	
}
