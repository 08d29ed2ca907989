/*
 * Self-generating singleton that turns server notifications into popups. AddObserverServerFail and
 * AddObserverImport each subscribe at most once, guarded by their flags. The handlers show a save
 * error, an import error, or a success popup followed by an "UpdatePlayerStats" notification. It
 * also opens the save-progress popup DELAY_ADVICE seconds after being asked at the advice level.
 */
using UnityEngine;

public class SaveGameManager : MonoSingletonSelfGenerating<SaveGameManager>
{
	private const int LEVELUP_ADVICE = 30;
	private const int DELAY_ADVICE = 4;
	private bool observerServerFail;
	private bool observerImport;

	public void AddObserverServerFail()
	{
		if(!observerServerFail)
		{
			NotificationCenter.DefaultCenter.AddObserver(this,"OnServerFailed");
			observerServerFail=true;
		}
	}

	public void AddObserverImport()
	{
		if(!observerImport)
		{
			NotificationCenter.DefaultCenter.AddObserver(this,"OnServerImportFailed");
			NotificationCenter.DefaultCenter.AddObserver(this,"OnServerImportResponded");
			observerImport=true;
		}
	}

	public void showNewProgressInfo()
	{
		// Refreshes the save-progress label with "New"-prefixed captions; it does not enable the
		// window.
		SaveProgressPopUp popup =ConnectionlessPopupManager.GetWindow<SaveProgressPopUp>();
		popup.updateProgressInformation(true);
	}

	public void showSaveProgressAdvice()
	{
		// Uses equality, so a player at level 31 gets no advice and nothing is scheduled.
		if(App.Player.level == LEVELUP_ADVICE)
		{
			//wait for popups to appear
			Invoke("onInvokeShowSaveProgressPopup",DELAY_ADVICE);
		}
	}

	private void onInvokeShowSaveProgressPopup()
	{
		ConnectionlessPopupManager.EnableWindow<SaveProgressPopUp>(100, true);
	}
	
	private void OnServerFailed(Notification notif)
	{
		ConnectionlessPopupManager.GetWindow<ErrorPopup>().ShowErrorPopup(Localization.Localize("error_save_title",string.Empty),Localization.Localize("error_save_message", string.Empty));
	}

	private void OnServerImportResponded(Notification notif)
	{
		Debug.Log("OnServerResponded: RestoreProgressPopUp");
		ConnectionlessPopupManager.EnableWindow<SuccessProgressPopup>(128, true);
		NotificationCenter.DefaultCenter.PostNotification(this,"UpdatePlayerStats");
	}

	private void OnServerImportFailed(Notification notif)
	{
		Debug.Log("RestoreProgressPopUp OnServerFailed");
		ConnectionlessPopupManager.GetWindow<ErrorPopup>().ShowErrorPopup(Localization.Localize("error_restore_title",string.Empty),Localization.Localize("error_restore_message", string.Empty));
	}

}
