/*
 * Offers static invitation helpers: one builds a mailto link with an escaped subject and body and
 * opens it, and contact selection reports a random invite result through SocialReceipt only in the
 * editor.
 */
using System;
using UnityEngine;

namespace pririto.plugins
{
	public class ContactsPlugin
	{
		public static string INVITER_OPENED_EVENT = "Inviter Opened";
		public static string INVITER_SMS_SENT_EVENT = "Inviter SMSs Sent";
		public static string INVITER_EMAIL_SENT_EVENT = "Inviter Emails Sent";
		public static string INVITER_RECEIVE_REWARD_EVENT = "Inviter Receive Reward";

		public ContactsPlugin ()
		{

		}

		public static void Init()
		{
		}

		public static bool ContactsExist()
		{
			// Always false, so callers never see contacts.
			return false;
		}
		
		public static void Fetch()
		{
			DateTime now = DateTime.UtcNow;
		}

		public static void SelectContacts(bool checkAll, int rewardMultiplier, int rewardMax, string rewardType, 
		                                  string inviteMessage, string smsMessage, string emailSubject, string emailBody)
		{
			if (Application.isEditor)
			{
				// Integer Range excludes the maximum, so the result is 0, 1 or 2.
				SocialReceipt.EditorInviteResult(UnityEngine.Random.Range(0,3));
				return;
			}
		}

		public static void sendMail(string emailSubject, string emailBody, string emailAddress = "") {
			
			string url = string.Format("mailto:{0}?subject={1}&body={2}", emailAddress, MailEscapeURL(emailSubject), MailEscapeURL(emailBody));
			
			Application.OpenURL(url);
			
		}
		
		private static string MailEscapeURL(string url)
		{
			// Newlines become <br> before escaping, and the '+' that EscapeURL gives for spaces
			// becomes %20.
			url = url.Replace("\n", "<br>");
			return WWW.EscapeURL(url).Replace("+","%20");
		}

		private static bool hasCheckedForContacts = false;

		private static bool confirmContactsExist = false; 
	}
}
