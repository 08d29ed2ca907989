/*
 * Fills the message label, localizing the text first when asked, and shows the OK and Close
 * buttons according to the prompt type.
 */
using UnityEngine;

public class GeneralStoreMessagePopup : MonoBehaviour
{
	[SerializeField] private UILabel messageLabel;
	[SerializeField] private GameObject buttonOk;
	[SerializeField] private GameObject buttonClose;

	public void Setup(string message, PromptType prompt = PromptType.OK, bool messageIsLocalizationKey = false)
	{
		string	messageText = string.Empty;

		if(messageIsLocalizationKey)
		{
			messageText = Localization.Localize(message);
		}
		else
		{
			messageText = message;
		}

		messageLabel.text  = messageText;

		// OK_CLOSE shows both buttons, OK only the OK button, CLOSE only Close; any other value
		// hides both.
		bool okb = (prompt == PromptType.OK || prompt == PromptType.OK_CLOSE);
		NGUITools.SetActive(buttonOk, okb);

		bool closeb = (prompt == PromptType.CLOSE || prompt == PromptType.OK_CLOSE);
		NGUITools.SetActive(buttonClose, closeb);
	}
}
