/*
 * Makes buttonGroup active at Start and opens the achievements view through AchievementsManager
 * when ButtonClicked is called.
 */
using UnityEngine;

public class UIAchievementButton : MonoBehaviour
{
	public GameObject buttonGroup;
	
	private void Start()
	{
		CheckVisibility();
	}
	
	private void CheckVisibility()
	{
		NGUITools.SetActive(buttonGroup, true);
	}
		
	public void ButtonClicked()
	{
		AchievementsManager.DisplayAchievements();
	}
}
