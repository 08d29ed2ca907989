/*
 * A lobby tile whose sprite name decides what it does. The text before the first dash names the
 * scene, the next segment can pick a feature, and a name containing "buy" hides the play button. A
 * click is accepted once until the app resumes from pause. It sets the game type, then opens the
 * credits store when the play button is hidden, or loads the scene otherwise.
 */
using UnityEngine;

public class LobbyItem : MonoBehaviour
{
	public UISprite sprite;
	public UICarouselItemTiltAngle MCTiltAngle;
	public UICarouselDraggableItem MCDraggable;
	public GameObject colliderObject;
	public GameObject playButtonUI;

	[HideInInspector]
	public string featureName = string.Empty;
	public string sceneName = string.Empty;
	public bool launchOption;

	private bool hasClicked;
	private GeneralPurchaseWindow generalPurchaseWindow;
	public Solitaire.GameType gameTypeChosen;

	void Start()
	{
		UIEventListener.Get (colliderObject).onClick += OnButtonClick;

		// Parsing reads sprite.spriteName, so SetSprite must run first; LobbyCreator calls it
		// right after adding the child, before Start runs.
		ParseSpriteNames();
	}

	public void SetSprite(string name)
	{
		sprite.spriteName = name;
		sprite.MakePixelPerfect();
	}

	void OnApplicationPause(bool pause)
	{
		if(!pause)
			hasClicked = false;
	}

	void OnButtonClick(GameObject sender)
	{
		if(!hasClicked)
		{
			hasClicked = true;
			Solitaire.gameType = gameTypeChosen;

			AbstractWindowsManager.Instance.ClearQueueAndDisableCurrentWindow();
			LaunchScene();			
		}
	}

	private void LaunchScene()
	{
		SoundManager.Instance.PlayButtonTap();

		if (!playButtonUI.activeSelf)
		{
			generalPurchaseWindow = FindObjectOfType(typeof(GeneralPurchaseWindow)) as GeneralPurchaseWindow;
			StoreController.GetInstance().ShowBuyWindow(Consumable.credits, "none");
			return;
		}

		Debug.Log("[GameLobby] Attempting to load scene " + sceneName);
		if(launchOption)
			FeatureLocker.featureToLaunch = featureName;

		Application.LoadLevel(sceneName);
	}

	private void ParseSpriteNames()
	{
		string[] words = sprite.spriteName.Split('-');
		sceneName = words[0];

		if(sprite.spriteName.Contains("buy"))
			NGUITools.SetActive(playButtonUI, false);

		// If we already have a feature name set on this item via editor, lets bail
		if(!string.IsNullOrEmpty(featureName) && featureName != "NONE")
			return;

		// For a name such as "SceneA-bonus", "bonus" is matched case-insensitively as a substring
		// of each feature name, and the first match wins.
		if(words.Length > 1)
		{
			featureName = FindFeature(words[1]);
			if(!string.IsNullOrEmpty(featureName))
				launchOption = true;
		}
	}

	private string FindFeature(string subName)
	{
		string item = subName.ToLower();
		for (int x=0; x<FeatureLocker.Instance.featureList.Count; x++)
		{
			string name = FeatureLocker.Instance.featureList[x].featureName;
			if(name.ToLower().Contains(item))
				return name;
		}

		return string.Empty;
	}
}
