/*
 * Queues one feedback popup with the window manager according to the feedback type; the
 * three-argument overload uses the manager's default priority.
 */
using UnityEngine;

public class FeedbackOverlay : MonoSingleton<FeedbackOverlay>
{
	public GameObject tryAgainGameobject;
	public GameObject getKeyGameobject;
	public GameObject redeemHandGameobject;
	public UILabel messageLabel;
	public UILabel amountLabel;
	public UILabel keyAmount;
	public UISprite coinSprite;
	
	public void showMessage(string msg, string amount, FeedbackType type)
	{
		showMessage(msg, amount, type, WindowsManager.WindowAttributes.DefaultPriorityIndex);
	}
	
	public void showMessage(string msg, string amount, FeedbackType type, int priority)
	{
		switch (type) 
		{
		// Only a win writes msg and amount into the labels; loss and key popups ignore both, and
		// an unlisted type queues nothing.
		case FeedbackType.WIN:
			AbstractWindowsManager.Instance.AddToQueue(redeemHandGameobject, priority);
			messageLabel.text = msg;
			amountLabel.text = amount;
			break;
		case FeedbackType.LOSS:
			AbstractWindowsManager.Instance.AddToQueue(tryAgainGameobject, priority);
			break;
		case FeedbackType.KEY:
			AbstractWindowsManager.Instance.AddToQueue(getKeyGameobject, priority);
			break;
		}
	}
}
