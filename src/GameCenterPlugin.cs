/*
 * Holds Game Center support as a lazily created singleton with private callback handlers. Most
 * handlers write their argument to the log with a "GameCenter" prefix and change no state. Init,
 * playerAuthenticated and the static DisplayAchievements and UnlockAchievement have empty bodies,
 * so calling them has no effect.
 */
using Prime31;
using UnityEngine;
using System.Collections.Generic;
using GameCenterDict = System.Collections.Generic.Dictionary<string, object>;

public class GameCenterPlugin
{
	/// <summary>
	/// Created on the first read of Instance and shared by every later caller.
	/// </summary>
	private static GameCenterPlugin instance = null;
	private bool hasFriends;
	
	/// <summary>
	/// The private constructor means Instance is the only way to get an object.
	/// </summary>
	private GameCenterPlugin(){}
	
	public void Init()
	{
	}
	
	public static GameCenterPlugin Instance
	{
		get
		{
			// The first access creates the object; every later access returns that same one.
			if(GameCenterPlugin.instance == null)
			{
				GameCenterPlugin.instance = new GameCenterPlugin();
			}
			
			return GameCenterPlugin.instance;
		}
	}
	
	
	#region callbacks from game center obj-C
	
	/// <summary>
	/// Unlike the other callbacks, this one does not log.
	/// </summary>
	private void playerAuthenticated()
	{
	}
	
	
	private void playerFailedToAuthenticate( string error )
	{
		// The error text is logged unchanged.
		Debug.Log( "GameCenter playerFailedToAuthenticate: " + error );
	}
	
	
	private void playerLoggedOut()
	{
		Debug.Log( "GameCenter playerLoggedOut" );
	}
	
	
	private void loadPlayerDataFailed( string error )
	{
		Debug.Log( "GameCenter loadPlayerDataFailed: " + error );
	}
	
	
	private void profilePhotoLoaded( string path )
	{
		Debug.Log( "GameCenter profilePhotoLoaded: " + path );
	}
	
	
	private void profilePhotoFailed( string error )
	{
		Debug.Log( "GameCenter profilePhotoFailed: " + error );
	}
	
	
	private void loadCategoryTitlesFailed( string error )
	{
		Debug.Log( "GameCenter loadCategoryTitlesFailed: " + error );
	}
	
	
	private void retrieveScoresFailed( string error )
	{
		Debug.Log( "GameCenter retrieveScoresFailed: " + error );
	}
	
	
	private void retrieveScoresForPlayerIdFailed( string error )
	{
		Debug.Log( "GameCenter retrieveScoresForPlayerIdFailed: " + error );
	}
	
	
	private void reportScoreFinished( string category )
	{
		Debug.Log( "GameCenter reportScoreFinished for category: " + category );
	}
	
	
	private void reportScoreFailed( string error )
	{
		Debug.Log( "GameCenter reportScoreFailed: " + error );
	}
	
	
	private void retrieveAchievementMetadataFailed( string error )
	{
		Debug.Log( "GameCenter retrieveAchievementMetadataFailed: " + error );
	}
	
	
	private void resetAchievementsFinished()
	{
		Debug.Log( "GameCenter resetAchievmenetsFinished" );
	}
	
	
	private void resetAchievementsFailed( string error )
	{
		Debug.Log( "GameCenter resetAchievementsFailed: " + error );
	}
	
	
	private void loadAchievementsFailed( string error )
	{
		Debug.Log( "GameCenter loadAchievementsFailed: " + error );
	}
	
	
	private void reportAchievementFinished( string identifier )
	{
		Debug.Log( "GameCenter reportAchievementFinished: " + identifier );
	}
	
	
	private void reportAchievementFailed( string error )
	{
		Debug.Log( "GameCenter reportAchievementFailed: " + error );
	}
	
	
	// challenge callbacks
	
	private void challengesFailedToLoadEvent( string error )
	{
		// Challenge load failures are logged the same way as the callbacks above.
		Debug.Log( "GameCenter challengesFailedToLoadEvent: " + error );
	}
	#endregion
	
	/// <summary>
	/// Static, so it does not go through Instance; its body is empty.
	/// </summary>
	public static void DisplayAchievements()
	{
	}
	
	
	public static void UnlockAchievement( string achievementId )
	{
	}
}
