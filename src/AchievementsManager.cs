/*
 * Holds achievement identifier strings and forwards display and unlock requests to
 * GameCirclePlugin; callers pass one of these identifiers to UnlockAchievement.
 */
using UnityEngine;

public static class AchievementsManager
{
	public static string SOLITAIRE_COLLECT_DAILY_BONUS 	= "ACHIEVEMENT_ID_COLLECT_DAILY_BONUS";
	public static string SOLITAIRE_COMPLETE_1_GAME 		= "ACHIEVEMENT_ID_COMPLETE_1_GAME";
	public static string SOLITAIRE_USE_ALL_4_POWERUPS	= "ACHIEVEMENT_ID_USE_ALL_4_POWERUPS";
	public static string SOLITAIRE_ALL_CARDS_TO_FOUNDATION = "ACHIEVEMENT_ID_ALL_CARDS_TO_FOUNDATION";
	public static string SOLITAIRE_REACH_LEVEL_7 = "ACHIEVEMENT_ID_REACH_LEVEL_7";
	
	public static void DisplayAchievements()
	{
		Debug.Log("DISPLAY ACHIEVEMENTS");
		// Logs first, so each request to open the achievements view shows in the console.
		GameCirclePlugin.DisplayAchievements();
	}
	
	public static void UnlockAchievement(string achievementId)
	{
		GameCirclePlugin.UnlockAchievement(achievementId);
	}
}
