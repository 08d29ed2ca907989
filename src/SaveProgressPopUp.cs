/*
 * Popup that shows the player's support id and link code. When the global "sendSaveProgressInfo"
 * event fires, it passes them to the mail plugin in a localized subject and body. On enable it
 * closes with a connection error if the API or the network is unreachable; otherwise it requests a
 * data flush and fills the label.
 */
using UnityEngine;
using pririto.plugins;

public class SaveProgressPopUp : MonoBehaviour
{
	[SerializeField]private UILabel linkCodeInfoLabel;

	public void Awake()
	{
		EventExtension.AddGlobalEventListener(this, "sendSaveProgressInfo", sendSaveProgressInfo);
	}

	// Use this for initialization
	public void OnEnable()
	{
		if(!App.ApiRequester.Reachable() || Application.internetReachability == NetworkReachability.NotReachable)
		{
			ConnectionlessPopupManager.GetWindow<ErrorPopup>().ShowErrorPopup(Localization.Localize("connection_failed",string.Empty),Localization.Localize("connected_internet", string.Empty));
			NGUITools.SetActive(gameObject,false);
			return;
		}
		ServerHandler.Instance.RequestDataFlush();
		updateProgressInformation();
	}
	
	public void updateProgressInformation(bool isNewInformation=false)
	{
		// Produces two "caption: value" lines. isNewInformation adds "New" before each caption, as
		// happens after a successful restore.
		string formatMessage="{0}: {1}\n{2}: {3}";

		if(isNewInformation)
			formatMessage="New {0}: {1}\nNew {2}: {3}";
		
		linkCodeInfoLabel.text = string.Format(formatMessage,
		                                       	Localization.Localize("support_id",string.Empty),App.Player.support,
		                                       	Localization.Localize("link_code", string.Empty),App.Player.linkCode);
	}

	public void sendSaveProgressInfo(IEventObject obj)
	{
		string subject = string.Format(Localization.Localize("save_progress_mail_subject",string.Empty),App.Config.gameName);
		string message = string.Format(Localization.Localize("save_progress_mail_body",string.Empty),App.Player.support,App.Player.linkCode);
		Debug.Log("SaveProgressPopUp : sendSaveProgressInfo "+ subject );
		ContactsPlugin.sendMail(subject,message,string.Empty);
	}

	private void OnDestroy()
	{
		EventExtension.RemoveGlobalEventListener(this, "sendSaveProgressInfo", sendSaveProgressInfo);
	}

}
