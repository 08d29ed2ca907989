/*
 * Subscribes in Awake to the OnDataReady notification and, when it arrives, asks ClubManager to
 * sync, passing onSyncCallback.
 */
using UnityEngine;

public class ClubDailyReportManager : MonoBehaviour 
{

	private void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
	}

	private void OnDataReady() {		
		ShowClubsDailyReport();
	}
		
	void ShowClubsDailyReport()
	{
		ClubManager.sync(onSyncCallback, null, true, 0);
	}
	
	void onSyncCallback(bool success) {
	}
	
}
