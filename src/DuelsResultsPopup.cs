using System;
using P31RestKit;
using UnityEngine;

public class DuelsResultsPopup : MonoBehaviour { public UILabel titleLabel;
	public GameObject patternsGroup;
	public UILabel playerLabel;
	public UISprite playerAvatarSprite;
	public GameObject playerWinner;
	public UISprite playerFlagSprite;
	public UILabel playerPointsLabel, playerTimeLabel, playerCreditsLabel;
	public CountUpLabel playerCreditsCountUpLabel;
	public GameObject playerMedalGroup;
	public UILabel opponentLabel;
	public UISprite opponentAvatarSprite;
	public GameObject opponentWinner;
	public UISprite opponentFlagSprite;
	public UILabel opponentPointsLabel, opponentTimeLabel, opponentCreditsLabel;
	public CountUpLabel opponentCreditsCountUpLabel;
	public GameObject opponentStatsGroup, opponentStillPlayingGroup, opponentMedalGroup, creditsGroup, scoreSavedInfoGroup, collectGroup, continueGroup;
	public UIAtlas avatarAtlas;
	public GeneralCoinStackManager coinStackManager;
	public GameObject coinStack;
	public UISprite[] duelsLeagueBg;
	public UILabel duelsLeagueLabel;
	public Color[] duelsLeagueLabelColor;
	public UISprite[] duelsLeagueIcon;
	public GameObject noWinnerGroup;

	private decimal creditsWon;
	private int playerScoreCompare;
	private System.TimeSpan playerTimeCompare;

	private string oppoName;
	private int oppoScoreCompare;
	private System.TimeSpan oppoTimeCompare;

	private decimal betAmount;

	private League.Type leagueType;

	private bool finalResultKnown;

	void Update()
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
		coinStackManager.gameObject.SetActive(false);
		showResults();
	}

	void showResults()
	{
		setPlayerData();
		if ((oppoTimeCompare.TotalSeconds > playerTimeCompare.TotalSeconds) && !finalResultKnown)
		{
			titleLabel.text = Localization.Localize("score_saved", string.Empty);
			setOpponentData(true);
			creditsGroup.SetActive(false);
			scoreSavedInfoGroup.SetActive(true);
			collectGroup.SetActive(false);
			continueGroup.SetActive(true);
			checkWinner(false); //pending
			saveDuelsData();
		}
		else
		{
			setOpponentData();
			creditsGroup.SetActive(true);
			scoreSavedInfoGroup.SetActive(false);
			collectGroup.SetActive(true); //just in case play again from home
			continueGroup.SetActive(false); //just in case play again from home
			checkWinner();
		}
		setLeague();
	}

	void setPlayerData()
	{
		playerPointsLabel.text = playerScoreCompare.ToString() + " PTS";
		playerTimeLabel.text = playerTimeCompare.Minutes.ToString("D2") + ":" + playerTimeCompare.Seconds.ToString("D2");
		playerAvatarSprite.spriteName = avatarAtlas.spriteList[App.Player.Properties.profile_avatar_id].name;
	}

	void setOpponentData(bool stillPlaying = false)
	{
		if (stillPlaying)
		{
			opponentStatsGroup.SetActive(false);
			opponentStillPlayingGroup.SetActive(true);
		}
		else
		{
			opponentStatsGroup.SetActive(true);
			opponentStillPlayingGroup.SetActive(false);
			opponentPointsLabel.text = oppoScoreCompare.ToString() + " PTS";
			opponentTimeLabel.text = oppoTimeCompare.Minutes.ToString("D2") + ":" + oppoTimeCompare.Seconds.ToString("D2");
		}
	}

	void checkWinner(bool isThereWinner = true)
	{
		if (isThereWinner == false)
		{
			patternsGroup.SetActive(false);
			playerWinner.SetActive(false);
			opponentWinner.SetActive(false);
			noWinnerGroup.SetActive(false);
			creditsWon = 0;
			Solitaire.Instance.duelsResultToBeSaved(DuelsResultsManager.ResultForDuelsGame.PENDING, playerScoreCompare, (decimal)playerTimeCompare.TotalSeconds, oppoName, oppoScoreCompare, oppoTimeCompare, false);
			SoundManager.Instance.PlayDuelsPending();
			return;
		}
		patternsGroup.SetActive(true);

		if ((oppoScoreCompare < playerScoreCompare)
			|| ((oppoScoreCompare == playerScoreCompare) && ((int)oppoTimeCompare.TotalSeconds > (int)playerTimeCompare.TotalSeconds))) //win
		{
			titleLabel.text = Localization.Localize("YOU_WON!", string.Empty);
			playerWinner.SetActive(true);
			opponentWinner.SetActive(false);
			noWinnerGroup.SetActive(false);
			playerCreditsCountUpLabel.enabled = opponentCreditsCountUpLabel.enabled = false;
			playerCreditsCountUpLabel.startValue = betAmount;
			playerCreditsCountUpLabel.targetValue = betAmount * 2;
			playerCreditsLabel.color = Color.white;
			opponentCreditsCountUpLabel.startValue = betAmount;
			opponentCreditsCountUpLabel.targetValue = 0;
			opponentCreditsLabel.color = Color.red;
			playerCreditsCountUpLabel.enabled = opponentCreditsCountUpLabel.enabled = true;
			NGUITools.SetActive(playerMedalGroup, true);
			NGUITools.SetActive(opponentMedalGroup, false);
			SoundManager.Instance.PlayDuelWin();

			setupCoins();
			creditsWon = betAmount * 2;
			Solitaire.Instance.duelsResultToBeSaved(DuelsResultsManager.ResultForDuelsGame.WIN, playerScoreCompare, (decimal)playerTimeCompare.TotalSeconds, oppoName, oppoScoreCompare, oppoTimeCompare, finalResultKnown);
			MonoSingleton<LeagueManager>.Instance.getLeague(getLeagueTypeFromBet(betAmount)).numberOfMedals++;
			MonoSingleton<LeagueManager>.Instance.storeData();
			NotificationCenter.DefaultCenter.PostNotification (this, "OnLeaguesLoaded");

			if (playerScoreCompare == 52)
			{
				SoundManager.Instance.PlayBigWin();
			}
		}
		else 
		if ((oppoScoreCompare > playerScoreCompare)
			|| ((oppoScoreCompare == playerScoreCompare) && ((int)oppoTimeCompare.TotalSeconds < (int)playerTimeCompare.TotalSeconds))) //lose
		{
			titleLabel.text = Localization.Localize("you_lost", string.Empty);
			playerWinner.SetActive(false);
			opponentWinner.SetActive(true);
			noWinnerGroup.SetActive(false);
			playerCreditsCountUpLabel.enabled = opponentCreditsCountUpLabel.enabled = false;
			playerCreditsCountUpLabel.startValue = betAmount;
			playerCreditsCountUpLabel.targetValue = 0;
			playerCreditsLabel.color = Color.red;
			opponentCreditsCountUpLabel.startValue = betAmount;
			opponentCreditsCountUpLabel.targetValue = betAmount * 2;
			opponentCreditsLabel.color = Color.white;
			playerCreditsCountUpLabel.enabled = opponentCreditsCountUpLabel.enabled = true;
			collectGroup.SetActive(false);
			continueGroup.SetActive(true);
			NGUITools.SetActive(playerMedalGroup, false);
			NGUITools.SetActive(opponentMedalGroup, true);
			SoundManager.Instance.PlayDuelLost();
			creditsWon = 0;
			Solitaire.Instance.duelsResultToBeSaved(DuelsResultsManager.ResultForDuelsGame.LOSE, playerScoreCompare, (decimal)playerTimeCompare.TotalSeconds, oppoName, oppoScoreCompare, oppoTimeCompare, finalResultKnown);
		}
		else //draw
		{
			titleLabel.text = Localization.Localize("duels_draw", string.Empty);
			playerWinner.SetActive(false);
			opponentWinner.SetActive(false);
			noWinnerGroup.SetActive(true);
			playerCreditsCountUpLabel.enabled = opponentCreditsCountUpLabel.enabled = false;
			playerCreditsCountUpLabel.startValue = betAmount;
			playerCreditsCountUpLabel.targetValue = betAmount;
			playerCreditsLabel.color = Color.white;
			opponentCreditsCountUpLabel.startValue = betAmount;
			opponentCreditsCountUpLabel.targetValue = betAmount;
			opponentCreditsLabel.color = Color.white;
			playerCreditsCountUpLabel.enabled = opponentCreditsCountUpLabel.enabled = true;
			NGUITools.SetActive(playerMedalGroup, false);
			NGUITools.SetActive(opponentMedalGroup, false);

			creditsWon = betAmount;
			Solitaire.Instance.duelsResultToBeSaved(DuelsResultsManager.ResultForDuelsGame.DRAW, playerScoreCompare, (decimal)playerTimeCompare.TotalSeconds, oppoName, oppoScoreCompare, oppoTimeCompare, finalResultKnown);
		}
	}

	public void addCredits()
	{
		Solitaire.Instance.addCreditsIn(creditsWon, true);
		creditsWon = 0;
	}

	public void InitDuelsInformation(int playerScore, System.TimeSpan playerTime, decimal betAmt, int opponentScore, System.TimeSpan opponentTime, int opponentAvatarId, string opponentName)
	{
		playerScoreCompare = playerScore;
		playerTimeCompare = playerTime;

		betAmount = betAmt;

		oppoScoreCompare = opponentScore;
		oppoTimeCompare = opponentTime;
		opponentLabel.text = oppoName = opponentName;
		if (opponentAvatarId != -1 && avatarAtlas.spriteList.Count > 0)
		{
			opponentAvatarSprite.spriteName = avatarAtlas.spriteList[opponentAvatarId].name;
		}

		finalResultKnown = false;
		AbstractWindowsManager.Instance.AddToQueue(this.gameObject, 50);
	}

	void saveDuelsData()
	{
		decimal date = System.DateTime.Now.Second + System.DateTime.Now.Minute * 60 + System.DateTime.Now.Hour * 3600;
		App.Player.Properties.StoreDuelsPendingData(3, 
		                                            date, 
		                                            playerScoreCompare, (decimal)playerTimeCompare.TotalSeconds, 
		                                            oppoScoreCompare, (decimal)oppoTimeCompare.TotalSeconds, 
		                                            oppoName, opponentAvatarSprite.spriteName,
		                                            betAmount);
	}

	public void showTheNewResults()
	{
		if (DuelsResultsManager.Instance.countNew > 0)
		{
			for (int i = 0 ; i < App.Player.Properties.duelsPendingResults.Count ; i++)
			{
				if (App.Player.Properties.duelsPendingResults[i] != 3.0m)
				{
					playerScoreCompare = (int)App.Player.Properties.playerPendingScores[i];
					playerTimeCompare = System.TimeSpan.FromSeconds((double)App.Player.Properties.playerPendingTimes[i]);

					betAmount = App.Player.Properties.duelsPendingBets[i];

					oppoScoreCompare = (int)App.Player.Properties.opponentPendingScores[i];
					oppoTimeCompare = System.TimeSpan.FromSeconds((double)App.Player.Properties.opponentPendingTimes[i]);
					opponentAvatarSprite.spriteName = App.Player.Properties.opponentPendingAvatars[i];
					opponentLabel.text = oppoName = App.Player.Properties.opponentPendingNames[i];

					App.Player.Properties.RemoveDuelsPendingData(i);
					DuelsResultsManager.Instance.countNew--;
					break;
				}
			}
			finalResultKnown = true;
			AbstractWindowsManager.Instance.AddToQueue(this.gameObject, 50);
		}
	}

	void setupCoins()
	{
		coinStackManager.gameObject.SetActive(true);
		coinStackManager.PlayDefaultStackAnimation ();
		coinStack.SetActive(false);
	}

	void FirstCoinHasReachedDestination()
	{
		addCredits();
	}

	void setLeague()
	{
		leagueType = getLeagueTypeFromBet(betAmount);
		for (int i = 0 ; i < duelsLeagueBg.Length ; i++)
		{
			duelsLeagueBg[i].spriteName = "graphic_league_"+leagueType.ToString().ToLower();
		}
		for (int i = 0 ; i < duelsLeagueIcon.Length ; i++)
		{
			duelsLeagueIcon[i].spriteName = "icon_league_"+leagueType.ToString().ToLower();
			duelsLeagueIcon[i].MakePixelPerfect();
		}
		duelsLeagueLabel.text = Localization.Localize(leagueType.ToString(), string.Empty) + " " + Localization.Localize("league", string.Empty);
		duelsLeagueLabel.color = duelsLeagueLabelColor[(int)leagueType];
	}

	public League.Type getLeagueTypeFromBet(decimal bet)
	{
		for (int i = 0 ; i < Economy.duelsLeagueBet.Length ; i++)
		{
			if (bet <= Economy.duelsLeagueBet[i][Economy.duelsLeagueBet[i].Length-1])
			{
				return (League.Type)i;
			}
		}
		return League.Type.BRONZE;
	}
}
