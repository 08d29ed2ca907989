/*
 * A popup that fills its labels and asks the popup manager to show it, either from given text or
 * from a localized message picked by error type. The constructor stores the latest instance in a
 * static field. ShowErrorPopup writes to that stored instance's labels, while showErrorPopup
 * writes to its own.
 */
using UnityEngine;

public class ErrorPopup : MonoBehaviour 
{
	public enum Duels_Error
	{
		NO_INTERNET,
		DISCONNECTED,
		ABANDON_LAST_GAME}
	;
	
	private static ErrorPopup _ep;
	
	public UILabel titleLabel;
	public UILabel messageLabel;
	
	void Start ()
	{
		
	}
	
	public ErrorPopup()
	{
		_ep = this;
	}
	
	public void ShowErrorPopup(string title = "", string message = "")
	{
		if(_ep.titleLabel != null)
		{
			_ep.titleLabel.text = title;
		}
		
		if(_ep.messageLabel != null)
		{
			_ep.messageLabel.text = message;
		}
		
		ConnectionlessPopupManager.EnableWindow<ErrorPopup>(ConnectionlessWindow.WindowPriority.MEDIUM_3);
	}
	
	public void showErrorPopup(Duels_Error errorType = Duels_Error.NO_INTERNET)
	{
		// A value not in the switch leaves the message unchanged, and the title keeps whatever was
		// last shown.
		switch (errorType)
		{
		case Duels_Error.NO_INTERNET:
			messageLabel.text = Localization.Localize("connected_internet");
			break;
		case Duels_Error.DISCONNECTED:
			messageLabel.text = Localization.Localize("disconnected");
			break;
		case Duels_Error.ABANDON_LAST_GAME:
			messageLabel.text = Localization.Localize("abandon_duels");
			break;
		}
		
		ConnectionlessPopupManager.EnableWindow<ErrorPopup>(ConnectionlessWindow.WindowPriority.MEDIUM_3);
	}
}
