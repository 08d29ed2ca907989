/*
 * QA panel for the backend, drawn while activate is set: the server address and whether it can be
 * reached, the player's ids, a button that syncs with the server now, and one that closes it.
 */
using UnityEngine;

public class DebugBackend : MonoBehaviour
{
	public bool activate;

	void OnGUI()
	{
		if (!activate)
			return;
		GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
		GUILayout.Box("Server: " + App.Config.GetServerURL() + "\nReachable: " + App.ApiRequester.Reachable()
			+ "\nPlayer id: " + App.Player.id + "\nUUID: " + App.Player.uuid + "\nSupport ID: " + App.Player.support);
		if (GUILayout.Button("Sync now", GUILayout.Height(88)))
			ServerHandler.Instance.RequestDataFlush();
		if (GUILayout.Button("X", GUILayout.Height(88)))
			activate = false;
		GUILayout.EndArea();
	}
}
