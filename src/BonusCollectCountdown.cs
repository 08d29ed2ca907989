using System;
using UnityEngine;

/// <summary>
/// Displays the countdown until the periodic bonus is ready for collection
/// </summary>
public class BonusCollectCountdown : MonoBehaviour {

	#region Fields
	[SerializeField] GameObject ReturnToLobbyGroup;
	[SerializeField] GameObject OOCGroup;
	[SerializeField] UILabel timerLabel;

	private DateTime lastCollected;
	private int currentFrame;
	private int frameSkipper = 20; //Only calculate label every X frames

	private bool initialized;
	#endregion

	#region Methods
	void Start() {

	}

	public void OnEnable() {
		//Last collected date is determined via previous calls to collect(). Pull fresh in case it changed.
		lastCollected = App.Player.last_daily_credits;

		UpdateTimer();
		initialized = true;
	}

	void Update() {
		if(!initialized) {
			return;
		}

		currentFrame++;
		if(currentFrame % frameSkipper == 0) {
			UpdateTimer();
			currentFrame = 0;
		}
	}

	void UpdateTimer() {
		lastCollected = App.Player.last_daily_credits;
		TimeSpan timeSinceLast = DateTime.UtcNow.Subtract(lastCollected);
		double periodInSeconds = timeSinceLast.TotalSeconds - LoginBonus.BonusRefresh;
		if(periodInSeconds > 0) {
			NGUITools.SetActive(ReturnToLobbyGroup, true);
			NGUITools.SetActive(OOCGroup, false);			
		} else {
			NGUITools.SetActive(ReturnToLobbyGroup, false);
			NGUITools.SetActive(OOCGroup, true);

			DateTime ret = lastCollected.AddSeconds(LoginBonus.BonusRefresh);
			TimeSpan delta = ret.Subtract(System.DateTime.UtcNow);
			timerLabel.text = delta.Hours.ToString() + ":" + delta.Minutes.ToString("00") + ":" + delta.Seconds.ToString("00");
			
		}
	}
	#endregion


}
