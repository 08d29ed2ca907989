/*
 * On an NGUI click, opens the popup window for the configured type, either queued through
 * ConnectionlessPopupManager or shown at once. Only SECRET_GIFT opens anything; other types do
 * nothing.
 */
using UnityEngine;

public class ConnectionlessPopupButton : MonoBehaviour
{

	[SerializeField] private ConnectionlessWindowType windowType;
	[SerializeField] private bool queueTheWindow = true;

	void OnClick()
	{
		DetermineTypeAndOpen();
	}

	private void DetermineTypeAndOpen()
	{
		switch (windowType)
		{
			case ConnectionlessWindowType.SECRET_GIFT:
				this.DoPopup<SecretGiftWindow>();
				break;
			default:
				break;
		}
	}

	private void DoPopup<T>() where T : Component
	{
		if (queueTheWindow)
		{
			ConnectionlessPopupManager.EnableWindow<T>(POSITION_OFFSET.FROM_ACTIVE_WINDOW, true);
		}
		else
		{
			Component window = ConnectionlessPopupManager.GetWindow<T>();
			NGUITools.SetActive(window.gameObject, true);
		}
	}
}
