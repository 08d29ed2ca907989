/*
 * QA panel, drawn while activate is set, that lists the player's tracked stats with their values,
 * with a button that closes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class AuditTracker : MonoBehaviour
{
	public bool activate;

	void OnGUI()
	{
		if (!activate)
			return;
		string text = "Player stats:";
		foreach (KeyValuePair<string, decimal> stat in App.Player.PLAYER_STATS)
			text += "\n" + stat.Key + ": " + stat.Value;
		GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height));
		GUILayout.Box(text);
		if (GUILayout.Button("X", GUILayout.Height(88)))
			activate = false;
		GUILayout.EndArea();
	}
}
