/*
 * Groups GameCircle hooks in a static class. The fields get their starting values when the type
 * initializes, so both lists start empty rather than null and inited starts false. Three of the
 * handlers log their arguments with a "GameCircle." prefix. Init, DisplayAchievements,
 * UnlockAchievement, UnlockQueuedAchievements and ServiceReadyHandler have empty bodies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Prime31;

public static class GameCirclePlugin
{
	private static AndroidJavaObject plugin;
    private static bool inited = false;
    /// <summary>
    /// Created when the type initializes, so code reading these lists finds them empty rather than
    /// null.
    /// </summary>
    private static List<Action> afterInitCallbacks = new List<Action>();
    private static List<string> queuedAchievementIds = new List<string>();
	
	
	public static void Init()
	{
	}
	
	
	#region external function declarations
	
	static void ServiceReadyHandler()
	{
    }

    static void ServiceNotReadyHandler( string error ) {
        Debug.Log( "GameCircle.ServiceNotReadyHandler( " + error + " )" );
    }

    static void UpdateAchievementSucceededHandler( string achievementId ) {
        Debug.Log( "GameCircle.UpdateAchievementSucceededHandler( " + achievementId + " )" );
    }

    static void UpdateAchievementFailedHandler( string achievementId, string error ) {
        Debug.Log( "GameCircle.UpdateAchievementFailedHandler( " + achievementId + ", " + error + " )" );
    }
	#endregion
	
	
	public static void DisplayAchievements()
	{
	}
	
	
	public static void UnlockAchievement( string achievementId )
	{
        
	}

    private static void UnlockQueuedAchievements() {
    }

    /// <summary>
    /// Returns false on every call, since it takes no input and checks nothing.
    /// </summary>
    private static bool ValidGameCircleApiKey()
    {
		return false;
	}
}
