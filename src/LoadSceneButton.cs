/*
 * Loads a scene a short delay after a click, either a fixed scene or the one saved in
 * Game.lastSceneLoaded, which this button can record on Start.
 */
using UnityEngine;

public class LoadSceneButton : MonoBehaviour
{
	public bool saveLastLoadedScene;
	[SerializeField] private bool loadLastSavedScene;
	public string sceneName = string.Empty;
	public float delay = 0.1f;

	void Start()
	{
		if(saveLastLoadedScene)
			Game.lastSceneLoaded = Application.loadedLevelName;
	}

	public void OnClick()
	{
		if (enabled)
		{
			// Restarts the delay, so repeated clicks lead to a single load.
			CancelInvoke();
			Invoke("LoadScene", delay);
		}
	}

	void LoadScene()
	{
		Resources.UnloadUnusedAssets();
		AbstractWindowsManager.Instance.ClearQueueAndDisableCurrentWindow();
		Application.LoadLevel(loadLastSavedScene ? Game.lastSceneLoaded : sceneName);
	}
}
