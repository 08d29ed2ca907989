/*
 * Shows a level-locked "bet all" button by showing the lock icon and dimming its label, and it
 * always writes the required level.
 */
using UnityEngine;

public class BetAllInfo : MonoBehaviour
{
	public UILabel buttonLabel;
	public UILabel levelLabel;
	public GameObject levelLock;
	public bool isLocked = false;
	public int level = 5;
	
	public void Refresh()
	{
		SetLock(isLocked);
	}
	
	public void SetLock(bool trueFalse)
	{
		levelLock.SetActive(trueFalse);
		buttonLabel.alpha = trueFalse ? 0.5f : 1f;
		levelLabel.text = level.ToString();
	}
}
