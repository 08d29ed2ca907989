/*
 * Drives Facebook sign-in and friend invites through one static state machine kept in
 * _AvailableTask. init must run first: it fetches the Android Java plugin object, calls FB.Init,
 * and its callback either checks permissions or sets TASK_LOGIN. A permissions request without an
 * error sets TASK_INVITE and starts getFriends, which fills friendsIdsArray with at most 50
 * invitable friend ids. PerformTask reads _AvailableTask and fires either FB.Login or
 * FB.AppRequest, and loginComplete feeds a successful login back into the same
 * permissions-and-friends path. The custom methods at the end return early until initialized is
 * true.
 */
using System;
using System.Collections.Generic;
using Facebook;
using MiniJSON;
using UnityEngine;

public class FacebookPlugin
{

	public const string TASK_NONE = "task_none";
	public const string TASK_LOGIN = "task_login";
	public const string TASK_INVITE = "task_invite";
	/// <summary>
	/// Java-side object fetched in init and used here only by requestAppUserId.
	/// </summary>
	private static AndroidJavaObject plugin;

	/// <summary>
	/// Passed to the Java side by requestAppUserId as the name of the GameObject that receives the
	/// reply.
	/// </summary>
	private static string gameObjectName;
    /// <summary>
    /// Set only after the Java plugin is found and FB.Init is called, so an init that finds no
    /// plugin leaves it false and a later call can try again.
    /// </summary>
    private static bool initialized = false;

    /// <summary>
    /// Filled by getFriends with at most 50 ids and read by PerformTask; it stays null until a
    /// friends response with data arrives.
    /// </summary>
    private static string[] friendsIdsArray;

	/// <summary>
	/// Until initComplete or a permissions response changes this, PerformTask does nothing.
	/// </summary>
	private static string _AvailableTask = "task_none";
	/// <summary>
	/// Each read also writes a log line.
	/// </summary>
	public static string AvailableTask
	{
		get
		{
			Debug.Log("FbSDK - Available Task: " + _AvailableTask);
			return _AvailableTask;
		}
	}

    #region public methods
    // GameController's GameObject gets sent back to us as a response
	public static void init(string gameObjectName)
	{
        // Only do this once, makes sense really!
        if(initialized) return;
        // Stored before the Java lookup, so it is kept even when the plugin turns out to be null.
        FacebookPlugin.gameObjectName = gameObjectName;

		AndroidJavaClass androidPluginClass = new AndroidJavaClass("com.pririto.plugins.FacebookPlugin");
		plugin = androidPluginClass.CallStatic<AndroidJavaObject>("instance");
        if(plugin == null)
        {
            // Couldn't find that activity name, so FB will silently fail!
            return;
        }
        Debug.Log("FbSDK - Initializing App ID " + App.Config.facebook_app_id);
        // initComplete runs later as the FB.Init callback, so initialized below becomes true
        // before that callback fires.
        FB.Init(initComplete, App.Config.facebook_app_id, true, true, true, false, true);
        initialized = true;
	}
    private static void initComplete()
    {
        Debug.Log("FbSDK - Initialization complete!");
        // Handle FB.Init
        if(FB.IsLoggedIn)
        {
            // User was already logged in
            Debug.Log("FbSDK - User already logged in, checking permissions...");
            // Already signed in, so the permissions check decides whether invites are offered.
            checkPerms();
        }
        else
        {
            Debug.Log("FbSDK - User NOT already logged in, setting task to LOGIN!");
            // User is not logged in, we need to be ready to use the login with FB functionality
            _AvailableTask = FacebookPlugin.TASK_LOGIN;
        }

        // Android consiers these events for LTU - why not?
        App.Tracker.track("FB" + Events.APP_LAUNCHED);
    }
    private static void checkPerms()
    {
        // Only the presence of an error is checked; the response body is logged but not parsed.
        FB.API("/me/permissions", Facebook.HttpMethod.GET, delegate(FBResult response) {
            Debug.Log("FbSDK - Permissions response.Text: " + response.Text);
            if(string.IsNullOrEmpty(response.Error))
            {
                // Permissions are assumed to be granted
                _AvailableTask = FacebookPlugin.TASK_INVITE;
                getFriends();
            }
            else
            {
                Debug.LogError("FbSDK - Permissions response.Error: " + response.Error);
                // Falling back to TASK_LOGIN makes the next PerformTask call start a fresh login.
                _AvailableTask = FacebookPlugin.TASK_LOGIN;
            }
        }, null);
    }

    /// <summary>
    /// Callback from FB.Login in PerformTask; it repeats the checkPerms request but leaves
    /// _AvailableTask unchanged on error.
    /// </summary>
    private static void loginComplete(FBResult result)
    {
        if(FB.IsLoggedIn)
        {
            Debug.Log("FbSDK Logged in! (User ID: " + FB.UserId + "). Requesting permissions...");
            FB.API("/me/permissions", Facebook.HttpMethod.GET, delegate(FBResult response) {
                Debug.Log("FbSDK Permissions response.Text: " + response.Text);
                if(string.IsNullOrEmpty(response.Error))
                {
                    // Permissions are assumed to be granted
                    _AvailableTask = FacebookPlugin.TASK_INVITE;
                    getFriends();
                }
                else
                {
                    Debug.LogError("FbSDK Permissions response.Error: " + response.Error);
                }
            }, null);
        }
        else
        {
            // A cancelled or failed login leaves the task at TASK_LOGIN, so calling PerformTask
            // again retries the login.
            Debug.Log("FbSDK NOT Logged in! (result.Text: " + result.Text + ") (result.Error: " + result.Error + ") (FB.UserId: " + FB.UserId + ")");
        }
    }

	// Called from the game to perform the given task
	public static void PerformTask()
	{
		// Nothing to do until initialization has chosen a task.
		if(_AvailableTask == FacebookPlugin.TASK_NONE)
			return;
		
		if(_AvailableTask == FacebookPlugin.TASK_LOGIN)
		{
            Debug.Log("FbSDK - Fire FB.Login!");
            // Asks for the email and user_friends permissions; loginComplete handles the outcome.
            FB.Login("email,user_friends", loginComplete);
		}
		else if(_AvailableTask == FacebookPlugin.TASK_INVITE)
		{
            Debug.Log("FbSDK - Fire FB.AppRequest!");
            // Invite text is the viral text, one space, then the recommender URL.
            string fbInviteText = App.Config.facebookViralText + " " + App.Config.facebookRecommenderUrl;
            // With friends loaded, the request names them as recipients; otherwise null is passed
            // in place of a recipient list.
            if(friendsIdsArray != null && friendsIdsArray.Length > 0)
            {
                FacebookDelegate appRequestDelegate = appRequestComplete;
                FB.AppRequest(fbInviteText, friendsIdsArray, null, null, null, string.Empty, string.Empty, appRequestDelegate);
            }
            else
            {
                FacebookDelegate appRequestDelegate = appRequestComplete;
                FB.AppRequest(fbInviteText, null, null, null, null, string.Empty, string.Empty, appRequestDelegate);
            }
		}
	}
	
    private static void appRequestComplete(FBResult result)
	{
        Debug.Log("FbSDK appRequestComplete result.Text: " + result.Text);
		// Only a response with a non-empty "to" list is logged as a sent request; every other
		// outcome is logged and ignored.
		if(string.IsNullOrEmpty(result.Error))
		{
			// Handle callback data
            var fbResponse = Json.Deserialize(result.Text) as Dictionary<string, object>;
            if(fbResponse.ContainsKey("to"))
            {
                List<object> receivers = fbResponse["to"] as List<object>;
                if(receivers.Count > 0)
                {
                    // User chose to send 1 or more invites
                    Debug.Log("FbSDK - Request sent successfully!");
                }
            }
		}
		else
		{
			// Error, just handle some common error types
			Debug.LogError("FbSDK appRequestComplete result.Error: " + result.Error);
		}
	}

    /// <summary>
    /// Asks for invitable friends and keeps at most 50 of their ids for the next invite.
    /// </summary>
    private static void getFriends()
	{
		FB.API("/me/invitable_friends", Facebook.HttpMethod.GET, delegate(FBResult result) 
		{
            Debug.Log("FbSDK Get Friends result.Text: " + result.Text);
            // On error friendsIdsArray keeps whatever it held before.
            if(!string.IsNullOrEmpty(result.Error))
            {
                Debug.LogError("FbSDK Get Friends response.Error: " + result.Error);
                return;
            }

            var fbResponse = Json.Deserialize(result.Text) as Dictionary<string, object>;
            if(!fbResponse.ContainsKey("data")) return; // no data returned - do nothing

            List<object> friends = fbResponse["data"] as List<object>;
            string friendsIds = string.Empty;
            foreach(var f in friends)
            {
                var friend = f as Dictionary<string, object>;
                Debug.Log("FbSDK FRIEND ID: " + friend["id"]);
                // Ids are joined with a trailing comma, e.g. "a,b," for two friends; the Substring
                // below drops the last comma and Split gives back ["a","b"].
                friendsIds = friendsIds + friend["id"] + ",";
            }
            // An empty data list leaves the string empty, so friendsIdsArray is not changed.
            if(friendsIds.Length <= 0) return;
            friendsIds = friendsIds.Substring(0, friendsIds.Length - 1);
            string[] allFriendIds = friendsIds.Split(',');
            // 50 or fewer ids are copied as they are, in response order.
            if(allFriendIds.Length <= 50)
            {
                friendsIdsArray = new string[allFriendIds.Length];
                Array.Copy(allFriendIds, friendsIdsArray, allFriendIds.Length);
            }
            else
            {
                // Randomize the use of up to 50 different friends each request
                friendsIdsArray = new string[50];
                // Each index into allFriendIds is added with the same value 1; every one of the 50
                // slots then takes the id at the index that roll returns. With 120 friends,
                // indices 0 to 119 are added.
                RandomSet idsSet = new RandomSet();
                for(int i = 0; i < allFriendIds.Length; i++)
                {
                    idsSet.add(i, 1);
                }
                for(int i = 0; i < friendsIdsArray.Length; i++)
                {
                    friendsIdsArray[i] = allFriendIds[idsSet.roll()];
                }
            }
		});
	}
	#endregion
		
	#region custom methods
    // Given the user is logged into FB, get the ID
	public static void requestAppUserId()
	{
        // Needs init to have succeeded, since it uses plugin and gameObjectName.
        if(!initialized)
        {
            Debug.Log("FacebookPlugin not initialized!");
            return;
        }

		// The iPhone branch is empty, so only Android sends the request.
		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{}
		else if( Application.platform == RuntimePlatform.Android )
		{
            Debug.Log("FacebookPlugin requestAppUserId dude! with gameObjectName " + gameObjectName);
			// The reply goes back through the named GameObject rather than as a return value.
			plugin.Call("requestAppUserId", gameObjectName );
		}	
        else
        {
            // Invalid target platform. This class is iOS / android only.
        }
    }
	/// <summary>
	/// Returns false whether or not init has run; the only difference is the log line.
	/// </summary>
	public static bool CanShareDialog()
	{
        if(!initialized)
        {
            Debug.Log("FacebookPlugin not initialized!");
            return false;
        }
		return false;
    }
    /// <summary>
    /// Logs when not initialized; once initialized, it returns without doing anything.
    /// </summary>
    public static void ShareDialog()
    {
        if(!initialized)
        {
            Debug.Log("FacebookPlugin not initialized!");
            return;
        }
    }
    /// <summary>
    /// Same pattern as CanShareDialog: false in both cases.
    /// </summary>
    public static bool CanMessageDialog()
    {
        if(!initialized)
        {
            Debug.Log("FacebookPlugin not initialized!");
            return false;
        }
        return false;
    }
    /// <summary>
    /// Same pattern as ShareDialog: after the initialization check there is nothing else to run.
    /// </summary>
    public static void MessageDialog()
    {
        if(!initialized)
        {
            Debug.Log("FacebookPlugin not initialized!");
            return;
        }
    }
		
	#endregion
}
