using System;
using UnityEngine;
using GooglePlayGames;
using System.Security.Cryptography;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.OurUtils;


namespace pririto.plugins
{
	public class GameServicesPlugin
	{
        private static Action _afterAuth = null;

        #region External functions

        // Basically, we keep this false until Auth is called and completed / failed
        // This is important in case we call .Auth() externally, and then try to sync achievements
        // or any games services, we won't send the game services updates before we've authenticated
        private static bool _auth = false;


        #endregion

        
        public static void Init()
		{
			// Always debug log it. It's super helpful
			// because it basically outputs each and every step of the
			// login process / callback. This way we can tell where things
			// are going wrong, or wont go wrong (such if android isnt calling the method)
            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
            GooglePlayGames.PlayGamesPlatform.Activate();
			// Start silent auth. This will notify the OS if the person is ok with login, and then on success we
			// write the PlayerPref to let us know we should silent auth next time. This will
			// make it so if they deny from the OS to login to the game, they wont get yelled at each play session.
			if(PlayerPrefs.GetInt("google_play_auth", 0) > 0)
			{
                Debug.Log("GOOGLE PLAY SILENT AUTH!");
                Auth();
            }
		}

        static void Auth()
        {
            // Recall that Auth needs to be called from droids all the time. We will use this to check
            // before posting new scores or achievement progress, and fire the actual post stuff that
            // failed re auth in the delegate. If the person is done with google services login
            // already, the delegate will fire straight away and work, like normal.
            Social.localUser.Authenticate((bool success) =>
            {
                _auth = success;
                if(success)
                {
                    // Set the silent auth pref
                    PlayerPrefs.SetInt("google_play_auth", 1);

                    if(_afterAuth != null)
                    {
                        _afterAuth();
                        _afterAuth = null;
                    }
                }
            });
        }

        // https://developer.android.com/games/google-play-services/sign-in.html#signout
        public static void SignOut()
        {
            ((PlayGamesPlatform)Social.Active).SignOut();
            _auth = false;
        }

		public static void DisplayAchievements()
		{
			if (!_auth) {
                _afterAuth = DisplayAchievements;
                Auth();
            }
			
			Social.ShowAchievementsUI();
		}
        public static void UnlockAchievement(string achievementId)
        {
            // Apparently this will fail silently in the event of a device not supporting
            // Google Play Services, which was the case for anything prior to the Nexus 6p pending on android OS level
            if (!_auth) return;

            // GooglePlayAPI uses 0-100.00f progress, so 100 unlocks the achievement
            Social.ReportProgress(achievementId, 100.0f, (bool success) =>
            {
            });
        }

        public static void DisplayLeaderboards(string leaderboardId = "LEADERBOARD_ID_PLACEHOLDER")
        {
            if (!_auth)
            {
                _afterAuth = () => DisplayLeaderboards(leaderboardId);
                Auth();
            }
			
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardId);
		}

        public static void PostLeaderboardScore(int score, string leaderboardId = "LEADERBOARD_ID_PLACEHOLDER")
        {
            // Apparently this will fail silently in the event of a device not supporting
            // Google Play Services, which was the case for anything prior to the Nexus 6p pending on android OS level
            if (!_auth) return;


            if (UnityEngine.PlayerPrefs.GetInt("invalid_purchaser", 0) == 1)
            {
                UnityEngine.Debug.Log("Fraud Purchaser - Not posting leaderboard score!");
                return;
            }
             
            Social.ReportScore(score, leaderboardId, (bool success) => {
            });
        }

        public static void PostLeaderboardScore(decimal score, string leaderboardId = "LEADERBOARD_ID_PLACEHOLDER")
        {
            
            try
            {
                // Apparently this will fail silently in the event of a device not supporting
                // Google Play Services, which was the case for anything prior to the Nexus 6p pending on android OS level
                if (!_auth) return;


                if (UnityEngine.PlayerPrefs.GetInt("invalid_purchaser", 0) == 1)
                {
                    UnityEngine.Debug.Log("Fraud Purchaser - Not posting leaderboard score!");
                    return;
                }

                long nextScore = (long)score;
                Social.ReportScore(nextScore, leaderboardId, (bool success) => {
                });
            }
            catch (System.OverflowException)
            {
                UnityEngine.Debug.Log("to much credits! cant handle that amount D:");
            }
        }
	
	}
}
