/*
 * Fetches the game's remote pictures into the local image cache and runs the downloads of every
 * ImageRequest, on an object that outlives scene loads. ExecuteRequest asks the game's server for
 * folder + fileName of an event, unless that picture is cached already.
 */
using pririto.net;

public class LoadRemoteResource : MonoSingletonSelfGenerating<LoadRemoteResource>
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void ExecuteRequest(string fileName, string folder, string eventId)
	{
		if (ImageRequest.ImageInLocal(fileName))
			return;

		new ImageRequest(App.Config.GetServerURL() + folder + fileName + "?event_id=" + eventId, fileName, null);
	}
}
