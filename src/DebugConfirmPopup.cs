/*
 * QA confirmation, drawn while active is set, before the player is reset: "Yes" erases every saved
 * preference and makes a new player in place of the current one; "No" closes it.
 */
using UnityEngine;

public class DebugConfirmPopup : MonoBehaviour
{
	public bool active;

	void OnGUI()
	{
		if (!active)
			return;
		GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
		GUILayout.Box("Reset the player?");
		if (GUILayout.Button("Yes", GUILayout.Height(88)))
		{
			PlayerPrefs.DeleteAll();
			App.Player.Initialize();
			NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
			active = false;
		}
		if (GUILayout.Button("No", GUILayout.Height(88)))
			active = false;
		GUILayout.EndArea();
	}
}
