/*
 * Plays the game's sound effects through one-shot AudioSource.PlayClipAtPoint calls, each public
 * Play method picking a random clip from its own array. Muting is global: Start applies a stored
 * off setting, and the toggle handler sets AudioListener.volume to 0 or 1. The big-win drum loop
 * works differently. Each start creates a new object with its own AudioSource kept in bigWinList,
 * and ending the loop stops and destroys those objects, playing the drum-end sound for each one.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
	private static SoundManager instance = null;
	/// <summary>
	/// Finds the scene instance on first access and caches it; returns null if there is none.
	/// </summary>
	public static SoundManager Instance
	{
		get
		{
			if(null == instance)
			{
				instance = (SoundManager) FindObjectOfType(typeof(SoundManager));
			}
			
			return instance;
		}
	}
	
	public AudioClip[] UIButtonTap;
	public AudioClip[] UICloseWindow;
	
	public AudioClip[] shuffle;
	public AudioClip[] moveCards;
	public AudioClip[] cardWin;
	public AudioClip[] addUpWinnings;
	public AudioClip[] earnWinnings;
	
	public AudioClip[] successfulPurchase;
	
	public AudioClip[] levelUp;
	public AudioClip[] toolTip;
	public AudioClip[] powerup;
	
	public AudioClip[] freeAce;
	public AudioClip[] welcomeBack;
	public AudioClip[] bonusCollect;
	
	public AudioClip[] duelsCount;
	public AudioClip[] duelsCountFinsh;
	public AudioClip[] duelsWin;
	public AudioClip[] duelsLost;
	public AudioClip[] duelsPending;
	
	public AudioClip[] bigWin;
	public AudioClip bigWinDrumLoop;
	public AudioClip[] bigWinDrumEnd;
	
	public AudioClip[] outOfCreditSfx;
	
	private List<AudioSource> bigWinList;
	
	void Start()
	{
		// Only an explicitly stored 0 mutes; with no saved key, audio stays at its default level.
		if(PlayerPrefs.HasKey("AudioPlaybackEnabled") && PlayerPrefs.GetInt("AudioPlaybackEnabled") == 0)
		{
			AudioListener.volume = 0;
		}
	}
	
	/// <summary>
	/// Receives the checkbox state. This changes only the listener volume and does not write the
	/// AudioPlaybackEnabled preference that Start reads.
	/// </summary>
	void OnSoundOnOffPressed(bool isChecked)
	{
		if(isChecked)
		{
			AudioListener.volume = 1f;
		}
		else
		{
			AudioListener.volume = 0f;
		}
	}
	
	void PlayClipAtPoint(AudioClip[] clips, Vector3 position, float volumeLevel)
	{
		if(null != clips && clips.Length > 0)
		{
			// Integer Random.Range excludes the upper bound, so any index from 0 to Length-1 can
			// be chosen; a one-clip array skips the random draw.
			AudioClip clip = clips.Length>1?clips[Random.Range(0,clips.Length)]:clips[0];
			AudioSource.PlayClipAtPoint(clip, position, volumeLevel);
		}
		else
		{
			// A null or empty array logs a warning instead of playing.
			Debug.LogWarning("Sound Clips array length is 0 or null. Cannot play desired sound");
		}
	}
	void PlayBigWinDrumLoop(AudioClip clips, Vector3 position, float volumeLevel)
	{
		if(bigWinList==null)
		{
			bigWinList= new List<AudioSource>();
		}
		// Each call creates a separate object and source, so repeated calls play overlapping
		// copies until StopBigWinDrumLoop runs.
		GameObject bigWinAudio = new GameObject();
		AudioSource bigWinAudioSource;
		bigWinAudioSource = bigWinAudio.AddComponent<AudioSource>();
		bigWinAudioSource.clip = bigWinDrumLoop;
		bigWinAudioSource.Play();
		bigWinList.Add(bigWinAudioSource);
	}
	void StopBigWinDrumLoop()
	{
		// Walks backwards so RemoveAt does not shift entries still to be visited. Live sources are
		// stopped and their objects destroyed but stay listed. On a later pass they compare equal
		// to null through Unity's overloaded operator and are removed.
		for(int i=bigWinList.Count-1; i>=0; i--)
		{
			if(bigWinList[i]!=null)
			{
				bigWinList[i].Stop();
				// The end sound plays once per live loop source, so two running loops give two end
				// sounds.
				PlayBigWinDrumEnd();
				Destroy(bigWinList[i].gameObject);
			}else{
				bigWinList.RemoveAt(i);
			}
		}
	}
	
	public void PlayButtonTap()
	{
		PlayClipAtPoint(UIButtonTap, Vector3.zero, 1f);
	}
	
	public void PlayCloseWindow()
	{
		PlayClipAtPoint(UICloseWindow, Vector3.zero, 1f);
	}
	
	public void PlayShuffle()
	{
		PlayClipAtPoint(shuffle, Vector3.zero, 1f);
	}
	
	public void PlayMoveCards()
	{
		// Card moves play at 0.4 volume, quieter than every other effect here, which all play at
		// 1.
		PlayClipAtPoint(moveCards, Vector3.zero, 0.4f);
	}
	
	public void PlayCardWin()
	{
		PlayClipAtPoint(cardWin, Vector3.zero, 1f);
	}
	
	public void PlayAddUpWinnings()
	{
		PlayClipAtPoint(addUpWinnings, Vector3.zero, 1f);
	}
	
	public void PlayEarnWinnings()
	{
		PlayClipAtPoint(earnWinnings, Vector3.zero, 1f);
	}
	
	public void PlaySuccessfulPurchase()
	{
		PlayClipAtPoint(successfulPurchase, Vector3.zero, 1f);
	}
	
	public void PlayLevelUp()
	{
		PlayClipAtPoint(levelUp, Vector3.zero, 1f);
	}
	
	public void PlayToolTip()
	{
		PlayClipAtPoint(toolTip, Vector3.zero, 1f);
	}
	
	public void PlayPowerUp()
	{
		PlayClipAtPoint(powerup, Vector3.zero, 1f);
	}
	
	public void PlayFreeAce()
	{
		PlayClipAtPoint(freeAce, Vector3.zero, 1f);
	}
	
	public void PlayWelcomeBack()
	{
		PlayClipAtPoint(welcomeBack, Vector3.zero, 1f);
	}
	
	public void PlayBonusCollect()
	{
		PlayClipAtPoint(bonusCollect, Vector3.zero, 1f);
	}
	
	public void PlayDuelCountdown()
	{
		PlayClipAtPoint(duelsCount, Vector3.zero, 1f);
	}
	
	public void PlayDuelCountdownFinish()
	{
		PlayClipAtPoint(duelsCountFinsh, Vector3.zero, 1f);
	}
	
	public void PlayDuelWin()
	{
		PlayClipAtPoint(duelsWin, Vector3.zero, 1f);
	}
	
	public void PlayDuelLost()
	{
		PlayClipAtPoint(duelsLost, Vector3.zero, 1f);
	}
	public void PlayBigWinLoop()
	{
		PlayBigWinDrumLoop(bigWinDrumLoop, Vector3.zero, 1f);
	}
	public void EndBigWinLoop()
	{
		StopBigWinDrumLoop();
	}
	public void PlayBigWinDrumEnd()
	{
		PlayClipAtPoint(bigWinDrumEnd, Vector3.zero, 1f);
	}
	
	public void PlayOutOfCredit()
	{
		PlayClipAtPoint(outOfCreditSfx, Vector3.zero, 1f);
	}
	
	public void PlayDuelsPending()
	{
		PlayClipAtPoint(duelsPending, Vector3.zero, 1f);
	}
	
	public void PlayBigWin(){
		PlayClipAtPoint(bigWin, Vector3.zero, 1f);
	}
}
