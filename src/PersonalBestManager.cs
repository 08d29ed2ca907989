/*
 * Keeps a ranked table of the player's best scores and finishing times, loads it from
 * App.Player.Properties, writes it back there, and shows it in NGUI label rows. The first load
 * runs when an OnDataReady notification arrives. After that, HandleNewScore adds a qualifying
 * score, re-sorts and trims the list, saves it and highlights the new row. It remembers that row
 * so RehighlightScore can later play its effect and show its labels again. Ranking is by score,
 * highest first, and a shorter time wins a tie. A separate step moves a bonus star and, after a
 * delay, grants the stored rank-up experience and closes the goal window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class PersonalBestManager : MonoBehaviour 
{
	/// <summary>
	/// One row of the board: a score label, a time label, and the effect object that is switched on
	/// when this row holds a new entry.
	/// </summary>
	[Serializable]
	public class ScoreObject
	{
		public UILabel scoreLabel;
		public UILabel timeLabel;
		public GameObject highlightEffect;

		public void SetScore(string score)
		{
			scoreLabel.text = score;
			scoreLabel.MarkAsChanged();
		}

		public void SetTime(string time)
		{
            timeLabel.text = time;                
		}

		public void SetColor(Color c)
		{
			scoreLabel.color = c;
			timeLabel.color = c;
		}

		public void PlayEffect()
		{
			NGUITools.SetActive (highlightEffect, true);
		}

		public void SetActiveLabels(bool isActive)
		{
			NGUITools.SetActive(scoreLabel.gameObject, isActive);
			NGUITools.SetActive(timeLabel.gameObject, isActive);
		}
	}

	/// <summary>
	/// Rows in rank order, with index 0 showing the best score; rows past the number of stored
	/// scores keep whatever text they had.
	/// </summary>
	public ScoreObject[] TopScoreObjects;
	
	[SerializeField] GameObject PersonalBestWindow;
	[SerializeField] Color regularColor;
	[SerializeField] Color highlightColor;
	
	/// <summary>
	/// Working copy of the ranking; after SortScoresAndFix it is ordered and holds at most
	/// gameTimes.Length entries.
	/// </summary>
	private List<ScoreProperty> topScores = new List<ScoreProperty>();
	
	/// <summary>
	/// Row index of the latest new high score, or -1 when there is nothing to reveal;
	/// yieldShowNewScoreLabels sets it back to -1.
	/// </summary>
	private int newScoreIndex = -1;
	
	public CountUpLabel scoreLabel;
	public GameObject goalWindow;
	public UILabel newGoalLabel;
	
	public CountUpLabel expBonus;
	public iTweenMoveTo expBonusStar;
	

	
	private static PersonalBestManager instance;
	private static bool isGoalReached = false;
	
	public static PersonalBestManager Instance
	{
		get 
		{ 
			// Found on first use and then cached.
			if ( instance == null)
			{
				instance = (PersonalBestManager)FindObjectOfType(typeof(PersonalBestManager));
			}
			
			return instance; 
		}
	}
	
	void Awake()
	{
		// The first load happens only when other code posts OnDataReady; until then topScores
		// stays empty.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
	}
	
	void OnEnable()
	{
		// Shows and saves the ranking again each time the board is enabled, but only once data has
		// been loaded.
		if(topScores != null && topScores.Count > 0)
		{
			UpdateScoreUIAndSave();
		}
	}
	
	
	public void setGoalReached(bool b)
	{
		isGoalReached = b;
	}
	
	void OnDataReady()
	{			
		// Rebuilt from the stored arrays; a score of 0 marks an empty slot and is shown as a
		// dashed line.
		topScores.Clear();
		
		for(int i = 0; i < App.Player.Properties.highScores.Length; i++)
		{						
			decimal _score = GetScore(i);
			// A slot with no stored time gets the large default from GetTime, so it loses any tie
			// on score.
			int _time =  GetTime(i);
			
			ScoreProperty newScrProp = new ScoreProperty();
			newScrProp.score = _score;
			newScrProp.timeFinished = _time;
			topScores.Add(newScrProp);
			
			if( i < TopScoreObjects.Length)
			{
				TopScoreObjects[i].SetScore(newScrProp.score == 0 ? "-----------------" : newScrProp.score.ToString("###,##0"));
				TopScoreObjects[i].SetTime(newScrProp.timeSpan);					
			}
		}		
	}
	
	
	
	int GetTime(int index)
	{	
		if(index < App.Player.Properties.gameTimes.Length)
		{
			return App.Player.Properties.gameTimes[index];
		}
		else
		{
			// 5 × 24 × 60 × 60 = 432000 seconds.
			return 5 * 24 * 60 * 60; // 5 days expired default
		}
	}
	
	decimal GetScore(int index)
	{			
		if(index < App.Player.Properties.highScores.Length)
		{						
			return App.Player.Properties.highScores[index];
		}
		else
		{
			return 0;
		}
	}
	
	/// <summary>
	/// An index past the stored array is silently ignored, and SetScore below does the same.
	/// </summary>
	void SetTime(int index, int seconds)
	{
		if(index < App.Player.Properties.gameTimes.Length)
		{
			App.Player.Properties.gameTimes[index] = seconds;
		}
	}
	
	void SetScore(int index, decimal score)
	{
		if(index < App.Player.Properties.highScores.Length)
		{
			App.Player.Properties.highScores[index] = score;		
		}
	}
	
	public bool IsHighScore(decimal newScore, int seconds)
	{
		// Zero marks an empty slot, so a score of zero never qualifies.
		if(newScore == 0)
			return false;
		
		
		
		bool isHighScore = false;		
		// Qualifies if it beats any stored entry. For example, with 900 stored at 120s, a new 900
		// at 100s qualifies by the faster time. With no stored entries the result is false.
		for(int i = 0; i < topScores.Count; i++)
		{			
			if( topScores[i].score < newScore )
			{
				isHighScore = true;
				break;
			}

			if( topScores[i].score == newScore && topScores[i].timeFinished > seconds )
			{
				isHighScore = true;
				break;
			}
		}

		return isHighScore;
	}
	
	public bool IsHighestScore(decimal newScore, int seconds)
	{
		// Starts at 0 and uses a strict greater-than, so among equal top scores the first one is
		// kept in hs_index; if every score is 0, hs_index stays 0.
		decimal currentHighest = 0;
		int hs_index = 0;
		for(int i = 0; i < topScores.Count; i++)
		{
			if(topScores[i].score > currentHighest)
			{
				currentHighest = topScores[i].score;
				hs_index = i;
			}
		}
		
		bool isHighestScore = false;
		
		if(newScore > currentHighest)
		{
			isHighestScore = true;
		}
		else if(newScore == currentHighest)
		{
			// Example: the best is 5000 in 300s. A new 5000 in 250s counts as highest; a new 5000
			// in 300s does not.
			if(topScores[hs_index].timeFinished > seconds)
			{
				isHighestScore = true;
			}
		}
		return isHighestScore;
	}
	
	public void HandleNewScore(decimal newScore, int newTimeFinished)
	{				
		if(IsHighScore(newScore,newTimeFinished))
		{	
			bool isHighestScore = IsHighestScore(newScore, newTimeFinished);
			
			ScoreProperty scrProp = new ScoreProperty();
			scrProp.score = newScore;
			scrProp.timeFinished = newTimeFinished;
			// Added before trimming, so for a moment the list holds one extra entry;
			// SortScoresAndFix then drops the lowest one.
			topScores.Add(scrProp);
			SortScoresAndFix();
			UpdateScoreUIAndSave();
		
			
			// Looked up after sorting, because the new entry's rank is only known then.
			int newIndex = getIndexInScores(newScore, newTimeFinished);
			newScoreIndex = newIndex;
			
			// newScoreIndex must already be set here, because UpdateScoreUIColors hides the labels
			// of the row at newScoreIndex, not of its argument.
			UpdateScoreUIColors(newIndex);
		}
		else
		{
			// A score that does not qualify clears any earlier highlight.
			ResetScoreColors();
		}
	}
	
	
	public bool ReadyToHighlight()
	{
		// Only an index from 0 up to TopScoreObjects.Length − 1 can be highlighted; a new entry
		// ranked below the visible rows cannot.
		if(newScoreIndex >= TopScoreObjects.Length)
		{
			return false;
		}
		
		if(newScoreIndex < 0)
		{
			return false;
		}
		
		return true;
	}
	
	public void RehighlightScore()
	{
		if(!ReadyToHighlight())
		{
			return;
		}
		
		TopScoreObjects[newScoreIndex].PlayEffect();
		
		// After half a second the row's hidden labels come back and newScoreIndex is reset, so a
		// second call does nothing until the next new score.
		Invoke("yieldShowNewScoreLabels", 0.5f);
	}
	
	// sort and keep only top X where X is equal to number of existing Time values
	void SortScoresAndFix()
	{
		int maxScores = App.Player.Properties.gameTimes.Length;
		
		// Score descending, then time ascending, so a faster run ranks above a slower one with the
		// same score.
		List<ScoreProperty> sortedScores = topScores.OrderByDescending(x => x.score).ThenBy(x => x.timeFinished).ToList();
		
		topScores = sortedScores;
		
		// Example: with 5 stored times and 6 entries, excess is 1 and the last, lowest-ranked
		// entry is removed.
		int excess = topScores.Count - maxScores;
		
		if(excess > 0)
		{
			for(int i = 0; i < excess; i++)
			{
				topScores.RemoveAt(topScores.Count - 1);
			}
		}
	}
	
	/// <summary>
	/// Matches on both score and time; if nothing matches it returns 0, which is also the top row.
	/// </summary>
	int getIndexInScores(decimal newScore, int newSeconds)
	{
		for(int i = 0; i < topScores.Count; i++)
		{
			if(topScores[i].score == newScore)
			{
				if(topScores[i].timeFinished == newSeconds)
				{
					return i;
				}
			}
		}
		
		return 0;
	}
	
	public void UpdateScoreUIAndSave()
	{		
		
		for(int i = 0; i < topScores.Count; i++)
		{
			if( i < TopScoreObjects.Length)
			{
				TopScoreObjects[i].SetScore(topScores[i].score == 0 ? "-----------------" : topScores[i].score.ToString("###,##0"));
				TopScoreObjects[i].SetTime(topScores[i].timeSpan);					
			}
			// Saves every entry; indexes past the player's arrays are skipped by SetScore and
			// SetTime.
			SetScore(i, topScores[i].score);
			SetTime(i, topScores[i].timeFinished);
		}
	}
	
	
	void ResetScoreColors()
	{
		for(int i = 0; i < TopScoreObjects.Length; i++)
		{		
			TopScoreObjects[i].SetColor(regularColor);
		}
	}
	
	void ToggleNewHighScoreLabels(bool isActive)
	{
		// Needs newScoreIndex to be a valid row index.
		TopScoreObjects[newScoreIndex].SetActiveLabels(isActive);
	}
	
	
	
	void yieldShowNewScoreLabels()
	{
		ToggleNewHighScoreLabels(true);
		newScoreIndex = -1;
	}
	
	void UpdateScoreUIColors(int index)
	{
		// Every row is reset first, so at most one row is highlighted.
		ResetScoreColors();
		
		
		// A rank below the visible rows gets no highlight, and no labels are hidden.
		if(index >= TopScoreObjects.Length)
		{
			return;
		}
		
		TopScoreObjects[index].SetColor(highlightColor);
		ToggleNewHighScoreLabels(false);
	}
	
	/// <summary>
	/// Experience granted when the goal window closes; set by SetRankUpReward and 0 until then.
	/// </summary>
	int highScoreExp = 0;

	
	public void moveBonusExp()
	{
		expBonusStar.MoveTo();
		
		// Saves again so the stored arrays match the board before the window closes.
		UpdateScoreUIAndSave();
		
		StartCoroutine("yieldCloseWindow");
	}
	
	IEnumerator yieldCloseWindow()
	{
		// Waits 1.2 seconds after the star starts moving, then grants the experience, refreshes
		// the UI, turns the bet button back on and closes the goal window.
		yield return new WaitForSeconds(1.2f);
		expBonusStar.OnDisable();
		Solitaire.Instance.expGainLevelUpStuff(highScoreExp);
		UIController.Instance.UpdateUI();
		NGUITools.SetActive(Solitaire.Instance.starGlowEffect, true);
		Solitaire.Instance.BetButton.isEnabled = true;
		Solitaire.Instance.setGoalWindowOpen(false);
		
		NGUITools.SetActive(goalWindow, false);
		Solitaire.Instance.checkAds();
	}
	
	public void SetRankUpReward(int num)
	{
		// Makes the count-up label run from 0 to num and keeps num for yieldCloseWindow.
		expBonus.startValue = 0;
		expBonus.targetValue = num;
		highScoreExp = num;
	}
	
	void Update()
	{
	}
	
	void LeaderboardButton()
	{
		
	}
}
