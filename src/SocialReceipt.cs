/*
 * Receives invite results from the device as JSON, grants a capped credit reward when
 * incentivized, tracks the sent counts, notifies InviteSucceeded subscribers and stores the UTC
 * time of the invite in PlayerPrefs. Instance finds a SocialReceipt in the scene or creates a
 * non-incentivized one, and the static editor path depends on it. Both result paths end by raising
 * the event and saving the time. The exceptions are an empty or non-object result, which does
 * nothing, and the no-contacts case in inviteResult, which skips saving. GetTimeSinceLastViral and
 * GetDaysSinceLastViral later read that saved time back.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using MiniJSON;
using pririto.plugins;

public class SocialReceipt : MonoBehaviour
{
    /// <summary> For total viral count reporting </summary>
    public static event EventHandler InviteSucceeded;

    /// <summary>
    /// PlayerPrefs key shared by SaveTime and GetLastViralDate; changing it leaves times saved
    /// under the old key unread.
    /// </summary>
    public static string viralsSentKey = "date_virals_sent";

    private static SocialReceipt _Instance = null;

    /// <summary> A convenient reference to an instance of SocialReceipt. If there isn't one, make one! </summary>
    public static SocialReceipt Instance
    {
        get
        {
            if (null == _Instance)
            {
                // Lookup runs only while the cache is null; Unity's overloaded null check also
                // treats a destroyed instance as null, so a new lookup happens then.
                _Instance = FindObjectOfType(typeof(SocialReceipt)) as SocialReceipt;
                if (null == _Instance)
                {
                    Debug.LogWarning("COULDN'T FIND AN INSTANCE OF SOCIALRECEIPT. CREATING A NON-INCENTIVIZED ONE.");
                    _Instance = new GameObject() { name = "SocialReceipt (non-incentivized)" }.AddComponent<SocialReceipt>();
                    // The fallback grants no credits but still raises InviteSucceeded and saves
                    // the time.
                    _Instance.Incentivized = false;
                }
            }
            return _Instance;
        }
    }
    
    /// <summary> Toggles whether the invitation succeeding gives the user a gift of credits or not. </summary>
    [SerializeField]
    public bool Incentivized = true;
	
	/// <summary>
	/// Credits granted per contact invited, applied before the maxAwardableCredits cap.
	/// </summary>
	[SerializeField]
	public int inviteMultiplier = 10;

    /// <summary> Maximum allowable credits that can be produced by inviting. </summary>
    [SerializeField]
    public int maxAwardableCredits = 2000;
    private const string SMS_JSON_KEY = "sms";
    private const string EMAIL_JSON_KEY = "email";
    private const string NO_CONTACTS_KEY = "no_contacts";

    /// <summary> SEND_MESSAGE callback from the Android plugin. This function judges
    /// how to award the user, if they were awarded to begin with! </summary>
    /// <param name="jsonResult"> Results come in from the device as a JSON string or as empty </param>
    public void inviteResult(string jsonResult)
    {
        Debug.Log("SOCIAL RECEIPT!!!!" + jsonResult);
        // The payload is read as a JSON object holding either a no_contacts key or both sms and
        // email counts.
        Dictionary<string, object> dict = Json.Deserialize(jsonResult) as Dictionary<string, object>;
        if (null == dict)
        {
            return;
        }
        if (dict.ContainsKey(NO_CONTACTS_KEY))
        {
            GameObject window = ConnectionlessPopupManager.GetWindow<NoContactsFoundPopup>().gameObject;
            NGUITools.SetActive(window, true);
            Debug.LogWarning("~~~~~ No Contacts. Raising Invite Succeeded.");
            RaiseInviteSucceeded();
            return;
        }
        // Counts go through ToString before int.Parse, so numeric and string JSON values are both
        // accepted.
        int smsCount = int.Parse( dict[SMS_JSON_KEY].ToString() );
		App.Tracker.track( ContactsPlugin.INVITER_SMS_SENT_EVENT, "Count", smsCount );
        int emailCount = int.Parse( dict[ EMAIL_JSON_KEY ].ToString() );
		App.Tracker.track( ContactsPlugin.INVITER_EMAIL_SENT_EVENT, "Count", emailCount );
       
        if ( this.Incentivized )
        {
            // Example: 3 texts and 4 e-mails at multiplier 10 give 70 credits, while 150 plus 100
            // gives 2500, which is capped to 2000.
            int viralReward = ( smsCount + emailCount ) * inviteMultiplier;
            viralReward = Mathf.Min( viralReward, maxAwardableCredits );
            App.Player.AddCredits( viralReward ); 
            ItemsGrantedWindow.Show("Friendship Confirmed!", viralReward );
			App.Tracker.track( ContactsPlugin.INVITER_RECEIVE_REWARD_EVENT, "Amount", viralReward );
        }
        Debug.LogWarning( "~~~~~ " + smsCount + " sms'd & " + emailCount + " e-mail'd. Raising Invite Succeeded.");
        this.RaiseInviteSucceeded();
		// The time is saved even when both counts are zero; only the returns above skip it.
		SaveTime();
    }

    /// <summary>Editor-only call to emulate a successful external invitation. </summary>
    public static void EditorInviteResult(int numberInvited)
    {
        Debug.Log("SocialReceipt ~~~~~~> static " + numberInvited);

        if (numberInvited < 1)
        {
            GameObject window = ConnectionlessPopupManager.GetWindow<NoContactsFoundPopup>().gameObject;
            NGUITools.SetActive(window, true);
        }
        if ( Instance.Incentivized )
        {
            // The capped reward is computed twice, once to grant it and once to display it, so
            // both values match.
            App.Player.AddCredits( Mathf.Min( numberInvited * Instance.inviteMultiplier, Instance.maxAwardableCredits ) );
            ItemsGrantedWindow.Show("Friendship Confirmed!", Mathf.Min(numberInvited * Instance.inviteMultiplier, Instance.maxAwardableCredits));
        }
        Instance.RaiseInviteSucceeded();
		Instance.SaveTime();
	}   
	
	private DateTime GetLastViralDate()
	{
		DateTime lastDate = System.DateTime.UtcNow;
		string lastDateString = PlayerPrefs.GetString(viralsSentKey, string.Empty);
		if(lastDateString == string.Empty)
		{
			// With no saved time, the last invite is reported as 30 days ago, so a new player's
			// day count starts at 30.
			return lastDate.AddDays(-30);
		}else{
			// Reads back the sortable text that SaveTime writes, or an older save's ToString text; text
			// that parses in neither the current nor the invariant culture counts as no saved time.
			if (!lastDateString.TryParseDate(out lastDate))
			{
				return DateTime.UtcNow.AddDays(-30);
			}
			return lastDate;
		}
	}
	
	public TimeSpan GetTimeSinceLastViral()
	{
		// The span includes partial days, and the time of day is kept in Hours and Minutes.
		TimeSpan since = System.DateTime.UtcNow - GetLastViralDate();
		Debug.Log("Time Since Last Viral = " + since.Days + ":" + since.Hours + ":" + since.Minutes);
		return since;
	}

    public int GetDaysSinceLastViral()
    {
        // Days truncates, so 1 day and 23 hours returns 1.
        return GetTimeSinceLastViral().Days;
    }
	
	private void SaveTime()
	{
		DateTime time = System.DateTime.UtcNow;
		PlayerPrefs.SetString(viralsSentKey, time.ToString("s"));
		PlayerPrefs.Save();
	}

    /// <summary>
    /// This raise thingkeeps error messages from popping up when people haven't subscribved to the SocialReceipt's InviteSucceeded event.
    /// </summary>
    private void RaiseInviteSucceeded()
    {
        // Copying to a local before the null check keeps a subscriber removed in between from
        // causing a call on null.
        EventHandler handler = SocialReceipt.InviteSucceeded;
        if (null != handler)
        {
            Debug.LogWarning("~~~~~ Really raising invite succeeded because somebody cares!");
            handler(this, EventArgs.Empty);
        }
    }
}
