/*
 * Wraps the Facebook SDK for two flows: connecting (init, login, then a success or error callback)
 * and sending an app request to up to MAX_FRIENDS randomly chosen friends. Both flows share static
 * state: the inited flag, so only the first call reaches FB.Init, plus callback fields and the
 * friend ID list filled by the friends query. ChainedInvite re-enters itself through LoginFlow:
 * when the SDK is not inited, the user is not logged in or friends are not loaded, it stores
 * itself as Next, and GotFriends runs Next once the IDs are parsed. After a successful login, both
 * flows post an achievement.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using Facebook;

public static class FacebookManager
{
    /// <summary>
    /// Continuation and failure action for LoginFlow; each LoginFlow call overwrites them, and they
    /// are not cleared after they run.
    /// </summary>
    static System.Action Next       = null;
    static System.Action Cancelled  = null;
	
	
    /// <summary>
    /// Overwrites any pending connect callbacks. On the first call it only starts FB.Init; later
    /// calls either log in or report success at once.
    /// </summary>
    public static void FBConnect(System.Action callback, System.Action error)
    {
        ConnectCallback = callback;
        ConnectErrorCallback = error;
		
        if (inited)
        {
            if (!FB.IsLoggedIn)
            {
                FB.Login("publish_actions", LoggedInConnect);
            }
            else
            {
                FireConnectCallback();
            }
        }
        else
        {
            // Set before FB.Init, so calls made before init completes skip Init and go straight to
            // login.
            inited = true;
            FB.Init(InitCompleteLogin);
        }
    }
	
    public static void InitCompleteLogin()
    {
        if (FB.IsLoggedIn)
        {
            FireConnectCallback();
        }
        else
        {
            FB.Login("publish_actions", LoggedInConnect);
        }
    }
	
	
    /// <summary>
    /// Success depends only on FB.IsLoggedIn; the result is not inspected, and the null default
    /// lets it be called without one.
    /// </summary>
    public static void LoggedInConnect(FBResult result = null)
    {
        if (FB.IsLoggedIn)
        {
            UnlockAchievement();
            FireConnectCallback();
        }
        else
        {
            FireConnectErrorCallback();
        }
    }
	
    /// <summary>
    /// Each stored callback fires at most once, because the field is cleared after the call.
    /// </summary>
    private static void FireConnectCallback()
    {
        if (ConnectCallback != null)
        {
            ConnectCallback();
        }
		
        ConnectCallback = null;
    }
	
    private static void FireConnectErrorCallback()
    {
        if (ConnectErrorCallback != null)
        {
            ConnectErrorCallback();
        }
		
        ConnectErrorCallback = null;
    }
	
    private static System.Action ConnectCallback = null;
    private static System.Action ConnectErrorCallback = null;
	
    /// <summary>
    /// Takes an FBResult to match the AppRequest callback; the result is not inspected, so success
    /// is reported whenever the request completes.
    /// </summary>
    private static void FireChainedInviteCallback(FBResult result)
    {
        if (ChainedInviteCallback != null)
        {
            ChainedInviteCallback();
        }
		
        ChainedInviteCallback = null;
    }
	
    private static void FireChainedInviteErrorCallback()
    {
        if (ChainedInviteErrorCallback != null)
        {
            ChainedInviteErrorCallback();
        }
		
        ChainedInviteErrorCallback = null;
    }
	
    public static void FBChainInvite(System.Action chainInviteCallback, System.Action chainInviteErrorCallback)
    {
        ChainedInviteCallback = chainInviteCallback;
        ChainedInviteErrorCallback = chainInviteErrorCallback;
        ChainedInvite();
    }
	
    private static System.Action ChainedInviteCallback = null;
    private static System.Action ChainedInviteErrorCallback = null;
	
	
    public static void ChainedInvite()
    {
        Debug.Log("FacebookManager::ChainedInvite");
		
        // Any missing precondition sends control through init, login and the friends query, which
        // ends by calling ChainedInvite again.
        if (!inited || !FB.IsLoggedIn || (friendIds == null))
        {
            LoginFlow(ChainedInvite, FireChainedInviteErrorCallback);
            return;
        }
		
        Debug.Log("FacebookManager::ChainedInvite - LOGGED IN AND GOOD TO GO");
		
		
        // Fisher-Yates shuffle in place: each pass picks k in [0, n] and swaps it into slot n. For
        // example, with 3 IDs, n becomes 2 and then 1. The shared list stays shuffled for later
        // calls.
        System.Random rnd = new System.Random();
		
        int n = friendIds.Count;
		
        while (n > 1)
        {
            n--;
            int k = rnd.Next(n + 1);
            string value = friendIds[k];
            friendIds[k] = friendIds[n];
            friendIds[n] = value;
        }
		
        string message = "Try this amazing game!";
		
        // Takes the first min(50, count) shuffled IDs: 120 friends give 50 random ones, 7 friends
        // give all 7, and an empty list gives an empty array.
        string[]  recipients 		= friendIds.GetRange(0, Math.Min(MAX_FRIENDS, friendIds.Count)).ToArray();
        FB.AppRequest(message, recipients, null, null, new int?(MAX_FRIENDS), string.Empty, string.Empty, FireChainedInviteCallback);
		
    }
	
    /// <summary>
    /// Stores the continuations, then either runs InitComplete directly or starts FB.Init with it
    /// as the callback.
    /// </summary>
    public static void LoginFlow(System.Action next, System.Action cancelled)
    {
        Next 		= next;
        Cancelled 	= cancelled;
		
		
        if (inited)
        {
            InitComplete();
        }
        else
        {
            inited = true;
            FB.Init(InitComplete);
        }
    }
	
    private static bool inited = false;
	
    private static List<string> friendIds = null;
	
    private static void InitComplete()
    {
        Debug.Log("FacebookManager::InitComplete");
		
        if (FB.IsLoggedIn)
        {
            UnlockAchievement();
            GetFriends();
        }
        else
        {
            FB.Login("publish_actions", LoggedIn);
        }
    }
	
    /// <summary>
    /// Requires both a null Error and a logged-in state; otherwise only Cancelled runs, if set.
    /// </summary>
    private static void LoggedIn(FBResult result = null)
    {
        Debug.Log("FacebookManager::LoggedIn");
		
        if ((result.Error == null) && FB.IsLoggedIn)
        {
            UnlockAchievement();
            GetFriends();
        }
        else
        {
            if (Cancelled != null)
            {
                Cancelled();
            }
        }
    }
	
    /// <summary>
    /// Posts the achievement URL built from the configured server URL; no callback is passed, so
    /// the outcome is not observed.
    /// </summary>
    private static void UnlockAchievement()
    {
        Debug.Log("FacebookManager::UnlockAchievement");
		
        Dictionary<string, string> queryParams = new Dictionary<string, string>();
		
        string achievementURL 			= App.Config.GetServerURL() + "/facebook/achievements/1";
		
        queryParams.Add("achievement", 	achievementURL);
		
        FB.API("/me/achievements", HttpMethod.POST, null, queryParams);
    }
	
    private static void GetFriends()
    {
        Debug.Log("FacebookManager::GetFriends");
        FB.API("/me/friends", HttpMethod.GET, GotFriends);
    }
	
    /// <summary>
    /// Expects a JSON object whose "data" array holds objects with an "id". On error, friendIds
    /// keeps its previous value.
    /// </summary>
    private static void GotFriends(FBResult result)
    {
        Debug.Log("FacebookManager::GotFriends");
		
        if (result.Error != null)
        {
            Debug.Log("FacebookManager::GotFriends - ERROR");
			
            Debug.Log(result.Error);
			
            if (Cancelled != null)
            {
                Cancelled();
            }
			
            return;
        }
		
        Debug.Log(result.Text);
		
        // Rebuilt from scratch on each successful query, so friends removed on the server drop
        // out.
        friendIds = new List<string>();
		
        var dict = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
        List<object> friendsList = (List<object>)dict["data"];
		
        foreach (var dictionary in friendsList)
        {
            var friend = (Dictionary<string, object>)dictionary;
			
            friendIds.Add(friend["id"].ToString());
        }
		
        // In the invite path Next is ChainedInvite, which now passes its guard because friendIds
        // is set.
        Next();
    }
	
    private const int 	MAX_FRIENDS = 50;
}
