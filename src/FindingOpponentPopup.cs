using System.Collections;
using System.Collections.Generic;
using P31RestKit;
using UnityEngine;

public class FindingOpponentPopup : MonoBehaviour {

	public UILabel mainLabel;
	public UISprite defaultSprite;
	public UISprite opponentSprite;
	public GameObject detailsParent;
	public UISprite flagSprite;
	public UILabel opponentNameLabel;
	public GameObject closeButton;
	public UIAtlas avatarAtlas;
	public UISprite[] duelsLeagueBg;
	public UILabel duelsLeagueLabel;
	public Color[] duelsLeagueLabelColor;

	private static float FIND_TIME_MIN = 3.0f;
	private static float FIND_TIME_MAX = 4.0f;
	private static float TIME_TO_COUNTDOWN = 1.5f;

	private bool startSearching;
	private bool stopSearching;
	private bool startCountdown;
	private int countdownTime;

	private bool waiting = true;

	private int searchDots = 1;
	
	// Update is called once per frame
	void Update () 
	{
#if UNITY_ANDROID
		if (Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
#endif
	}

	void OnEnable()
	{
		resetAll();
		Invoke("foundOpponent", Random.Range(FIND_TIME_MIN, FIND_TIME_MAX));
	}

	void resetAll()
	{
		waiting = true;
		stopSearching = false;
		startSearching = true;
		startCountdown = false;
		countdownTime = 5;

		if ((bool)closeButton)
		{
			closeButton.SetActive(true);
		}
		mainLabel.text = Localization.Localize("opponent_locating", string.Empty) + " .";
		defaultSprite.gameObject.SetActive(true);
		opponentSprite.gameObject.SetActive(false);
		detailsParent.SetActive(false);
		for (int i = 0 ; i < duelsLeagueBg.Length ; i++)
		{
			duelsLeagueBg[i].spriteName = "graphic_league_"+Solitaire.Instance.duelsLeagueType.ToString().ToLower();
		}
		duelsLeagueLabel.text = Localization.Localize(Solitaire.Instance.duelsLeagueType.ToString(), string.Empty) + " " + Localization.Localize("league", string.Empty);
		duelsLeagueLabel.color = duelsLeagueLabelColor[(int)Solitaire.Instance.duelsLeagueType];
		searchDots = 1;
		startSearch();
	}

	void foundOpponent()
	{
		mainLabel.text = Localization.Localize("opponent_found", string.Empty);
		if ((DuelsResultsManager.Instance.getOppoAvatarID() != -1) && (DuelsResultsManager.Instance.getOppoAvatarID() < this.avatarAtlas.spriteList.Count))
		{
			this.opponentSprite.spriteName = this.avatarAtlas.spriteList[DuelsResultsManager.Instance.getOppoAvatarID()].name;
			this.defaultSprite.gameObject.SetActive(false);
			this.opponentSprite.gameObject.SetActive(true);
		}
		else
		{
			this.defaultSprite.gameObject.SetActive(true);
			this.opponentSprite.gameObject.SetActive(false);
		}
		
		flagSprite.spriteName = "freeCard_Heart"; //temporary
		opponentNameLabel.text = "Player 1";
		startSearching = false;
		StopAllCoroutines();
		Invoke("startCountdownNow", TIME_TO_COUNTDOWN);
	}

	void startSearch()
	{
		if (startSearching)
		{
			StartCoroutine(searching(1.0f));
		}
	}

	IEnumerator searching(float delay)
	{
		yield return new WaitForSeconds(delay);
		searchDots++;
		if (searchDots > 3)
		{
			searchDots = 1;
		}
		string dots = " ";
		for (int i = 0 ; i < searchDots ; i++)
		{
			dots += ".";
		}
		mainLabel.text = Localization.Localize("opponent_locating", string.Empty) + dots;
		startSearch();
	}

	void startCountdownNow()
	{
		startCountdown = true;
		displayCountdown();
		SoundManager.Instance.PlayDuelCountdown();
		coundownToStart();
	}

	void coundownToStart()
	{
		if (countdownTime > 0)
		{
			StartCoroutine(countdown(1.0f));
		}
		else
		{
			if ((bool)closeButton)
			{
				closeButton.SetActive(false);
			}
			stopSearching = true;
			StartCoroutine("closeAndStartGame");
		}
	}

	IEnumerator countdown(float delay)
	{
		yield return new WaitForSeconds(delay);
		countdownTime--;
		if (countdownTime > 0)
		{
			SoundManager.Instance.PlayDuelCountdown();
		}
		else
		{
			SoundManager.Instance.PlayDuelCountdownFinish();
		}
		displayCountdown();
		coundownToStart();
	}

	IEnumerator closeAndStartGame()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		waiting = false;
		this.gameObject.SetActive(false);
		if (Solitaire.Instance != null)
		{
			Solitaire.Instance.startGame();
			DuelsResultsManager.Instance.startOpponetGame();
		}
		yield return new WaitForEndOfFrame();
	}

	void displayCountdown()
	{
		mainLabel.text = Localization.Localize("game_starting", string.Empty) + " " + countdownTime.ToString();
	}

	public void backToMain()
	{
		StopAllCoroutines();
		CancelInvoke();
		this.gameObject.SetActive(false);
	}

	public bool waitingEnded()
	{
		return waiting;
	}
}
