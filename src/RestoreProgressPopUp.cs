/*
 * Popup that collects a support id and a link code and, when the global "sendRestoreProgressInfo"
 * event fires, asks the server to import progress for them. On enable it closes with a connection
 * error if the API or the network is unreachable, or if the player id is a single space. Otherwise
 * it clears both inputs, hides the error message and sets the localized labels.
 */
using UnityEngine;
public class RestoreProgressPopUp : MonoBehaviour
{
	[SerializeField] private UILabel supportIdLabel;
	[SerializeField] private UILabel linkCodeLabel;
	[SerializeField] private UILabel errorMessage;

	private string supportId=string.Empty;
	private string linkCode=string.Empty;

	public void Awake()
	{
		EventExtension.AddGlobalEventListener(this, "sendRestoreProgressInfo", sendRecoverRequest);
	}

	// Use this for initialization
	public void OnEnable ()
	{
		if(!App.ApiRequester.Reachable() || Application.internetReachability == NetworkReachability.NotReachable)
		{
			ConnectionlessPopupManager.GetWindow<ErrorPopup>().ShowErrorPopup(Localization.Localize("connection_failed",string.Empty),Localization.Localize("connected_internet", string.Empty));
			NGUITools.SetActive(gameObject,false);
			return;
		}
		if(App.Player.id == " ")
		{
			ConnectionlessPopupManager.GetWindow<ErrorPopup>().ShowErrorPopup(Localization.Localize("connection_failed",string.Empty),Localization.Localize("connected_internet", string.Empty));

			NGUITools.SetActive(gameObject,false);
			ServerHandler.Instance.RequestDataFlush();
			return;		
		}

		supportId=string.Empty;
		linkCode=string.Empty;

		NGUITools.SetActive(errorMessage.gameObject, false);

		supportIdLabel.text=Localization.Localize("support_id_full", "Support ID (eg. 1234-5678-9100)");
		linkCodeLabel.text=Localization.Localize("link_code", "Link Code");
	}

	public void OnSupportIdInput(string input)
	{
		NGUITools.SetActive(errorMessage.gameObject, false);
		this.supportId =input;
	}
	
	public void OnLinkCodeInput(string input)
	{
		NGUITools.SetActive(errorMessage.gameObject, false);
		this.linkCode=input;
	}

	public void sendRecoverRequest(IEventObject obj)
	{
		if(supportId.Length==0 || linkCode.Length==0)
		{
			NGUITools.SetActive(errorMessage.gameObject, true);
			return;
		}
		// A support id without a hyphen, unlike the label's example format, only shows the error
		// message and sends nothing.
		if(supportId.Contains("-")== false)
		{
			NGUITools.SetActive(errorMessage.gameObject, true);
			return;
		}
		
		// SaveGameManager subscribes to the import result notifications before the request goes
		// out, so it can show the success or error popup; repeated calls subscribe only once.
		SaveGameManager.Instance.AddObserverImport();
		ServerHandler.Instance.importProgress(supportId,linkCode);
		NGUITools.SetActive(gameObject, false);
	}

	private void OnDestroy()
	{
		EventExtension.RemoveGlobalEventListener(this, "sendRestoreProgressInfo", sendRecoverRequest);
	}


}
