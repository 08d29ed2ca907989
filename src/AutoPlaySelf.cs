/*
 * Runs an automated play session for testing. Once started it picks a random spin count, listens
 * for spin and mini-game notifications, and shows running totals in an info label. The counters
 * and the playing flag are static, so they carry across scene loads. Awake in each newly loaded
 * scene calls Init again while a session is running.
 */
using UnityEngine;

public class AutoPlaySelf : MonoBehaviour
{
	// number of spins to do before transferring to a new level
	public int					spinsLeft = 500;
	public int					spinsMin = 5;
	public int					spinsMax = 15;
	public static int			spinsPlayed = 0;

	// number of stairways complete
	public static int			stairwaysPlayed = 0;

	// number of times this scene is loaded
	public static int			levelsPlayed = 0;

	public string				GameSceneName = "Bible_Game";
	public string				MainMenuSceneName = "Bible_MainMenu";
	public UIPanel				infoPanel;
	public UILabel				infoLabel;
	public UIButton				backButtonForLevelChange;

	public static bool		playing = false;

	public void Awake()
	{
		if(infoPanel)
			NGUITools.SetActive (infoPanel.gameObject, false);

		// if isPlaying was flipped on, the go ahead and initialize more stuff now
		if(playing)
			Init();
	}

	public void Update(){
	}

	/// <summary>
	/// The integer form of Random.Range excludes its maximum, so the defaults give 5 to 14 spins.
	/// </summary>
	public void Init() {
		print("Auto Play");
		playing = true;
		
		// how many spins should we do?
		spinsLeft = Random.Range (spinsMin, spinsMax);
		updateInfoLabel ();

		// notifications to watch
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		NotificationCenter.DefaultCenter.AddObserver (this, "OnMiniGameComplete");

		// turn on the info panel
		if(infoPanel)
			NGUITools.SetActive (infoPanel.gameObject, true);

		// do the first spin
		Invoke ("SpinAgain", 0.5f);
	}

	public void Play ()
	{
		playing = true;
		Init();
	}

	public void Stop ()
	{
		playing = false;
		if(infoPanel)
		NGUITools.SetActive (infoPanel.gameObject, false);
	}

	public void OnMiniGameComplete(Notification notification)
	{
		stairwaysPlayed++;
		updateInfoLabel();
	}

	public void updateInfoLabel()
	{
		// update the total time since the app started
		System.TimeSpan t = System.TimeSpan.FromSeconds( Time.realtimeSinceStartup );
		// Uptime comes from realtimeSinceStartup, which keeps counting across scene loads, and is
		// shown as total hours, minutes and seconds, each at least two digits.
		string sinceStart = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)t.TotalHours, t.Minutes, t.Seconds);

		// update the label
		string str = "";
		if(infoLabel){
			str = "Total Spins" + spinsPlayed.ToString("#,##0") +
				"\nTotal Stairways: " + stairwaysPlayed.ToString("#,##0") +
				"\nTotal Level Loads: " + levelsPlayed.ToString("#,##0") + " (next in "+ spinsLeft + " spins)" + 
				"\nMem: " + System.GC.GetTotalMemory(false).ToString("#,##0") +
				"\nUptime: " + sinceStart;
			// The same text also goes to the log; memory is read without forcing a collection
			// first.
			infoLabel.text = str;
			Debug.Log (str);
		}
	}
}
