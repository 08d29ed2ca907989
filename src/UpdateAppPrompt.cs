using UnityEngine;

/**
 * This code makes the update prompt a singleton. If you would like to use this in your
 * code, simply call UpatePrompt.Show with the correct parameters. We need the singleton
 * because it should be persistent throughout the various games and thus should reside under
 * ConnectionPopups and not a specific game.
 * 
 * The rest of the logic is similar to the popup handling
 */ 
public class UpdateAppPrompt : MonoBehaviour 
{
	[SerializeField]
	protected UILabel message;
	[SerializeField]
	protected UILabel clickButton;
	
	private string Url = string.Empty;

	private UIButtonActivate _closeButton;
	protected UIButtonActivate closeButton
	{
		get
		{
			if(null == _closeButton)
			{
				_closeButton = GetComponentInChildren<UIButtonActivate>();
				if(null == _closeButton)
				{
					Debug.LogError("Hotfix way of finding close button has failed for some reason. Investigate UpdateAppPrompt window hierarchy.");
				}
				else if(_closeButton.state)
				{
					Debug.LogWarning("Hotfix way of finding close button has likely found the wrong UIButtonActivate. Investigate UpdateAppPrompt window hierarchy.");
				}
			}
			return _closeButton;
		}
	}

	private static UpdateAppPrompt _Instance = null;
	public static UpdateAppPrompt Instance
	{
		get
		{
			if (null == _Instance)
			{
				_Instance = ConnectionlessPopupManager.GetWindow<UpdateAppPrompt>();
			}
			return _Instance;
		}
	}

	/**
	 * message is the message you would like to appear
	 * button is the text of the button that will redirect
	 * url is the url that the button will trigger
	 */ 
	public static void Show(string message, string button, string url, bool hideCloseButton = false)
	{
		if (null == Instance)
		{
			return;
		}
		Instance.Url = url;
		Instance.message.text = message;
		Instance.clickButton.text = button;

		NGUITools.SetActive(Instance.gameObject, true);
		NGUITools.SetActive(Instance.closeButton.gameObject, !hideCloseButton);
	}

	public void updateClicked()
	{
		Application.OpenURL(Url);
		if (closeButton.gameObject.activeInHierarchy)
		{
			NGUITools.SetActive(Instance.gameObject, false);
		}
	}
}
