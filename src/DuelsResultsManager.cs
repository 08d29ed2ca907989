/*
 * Keeps the player's recent duel results in a list mirrored from parallel arrays on
 * App.Player.Properties, draws them into a fixed set of UI rows and tallies wins and losses.
 * OnDataReady rebuilds the list from those arrays, HandleNewResult inserts or updates an entry,
 * and UpdateResultUIAndSave redraws the rows, writes the list back into the arrays index by index
 * and saves. A duel runs through startNewDuel, whose response sets the opponent's score, time,
 * name and avatar; startOpponetGame then lets Update count the opponent score up, and DuelsEnd
 * sends the player's score and opens the results popup. CheckPendingData, run after loading and
 * from Update while checkPendingDataNow is true, turns pending entries whose wait has passed into
 * new win, lose or draw results and shows how many there are.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class DuelsResultsManager : MonoBehaviour {
	
	/// <summary>
	/// Stored as ints in the player arrays and in DuelsResultProperty. Each *_NEW value is its
	/// plain value plus 4 (WIN 0 becomes WIN_NEW 4), which HandleNewResult relies on, and
	/// CheckPendingData scans 3 to 6, that is PENDING through DRAW_NEW.
	/// </summary>
	public enum ResultForDuelsGame {
		NONE = -1, WIN, LOSE, DRAW, PENDING,
		WIN_NEW, LOSE_NEW, DRAW_NEW
		
	};
	/// <summary>
	/// One UI row per result index; entries past this length are still kept and saved but not
	/// drawn.
	/// </summary>
	public DuelsResultObject[] RecentDuelsResultObjects;
	public UILabel winsLossesLabel;
	
	/// <summary>
	/// One duel as held at one index of the parallel player arrays; an empty opponentName marks the
	/// slot as unused, and duelsFinalResult stays NONE until set.
	/// </summary>
	class DuelsResultProperty
	{ public decimal playerScore = 0, playerTime = 0, opponentScore =0, opponentTime =0;
		public int duelsFinalResult = (int)ResultForDuelsGame.NONE;
		public string opponentName=string.Empty;
	}
	/// <summary>
	/// Newest first, since HandleNewResult inserts at 0; index i here maps to index i in every
	/// player array when UpdateResultUIAndSave writes back.
	/// </summary>
	private List<DuelsResultProperty> recentResults = new List<DuelsResultProperty> ();
	[SerializeField]
	Color regularColor;
	[SerializeField]
	Color highlightColor;
	[SerializeField]
	Color winColor;
	[SerializeField]
	Color loseColor;
	[SerializeField]
	Color drawColor;
	[SerializeField]
	Color pendingColor;
	[SerializeField]
	Color winNewColor;
	[SerializeField]
	Color loseNewColor;
	[SerializeField]
	Color drawNewColor;
	[SerializeField]
	UILabel newResultsLabel;
	[SerializeField]
	Collider newResultsCollider;
	[SerializeField]
	UIButton newResultsButton;
	[SerializeField]
	GameObject leaderboardButton;
	[SerializeField]
	UILabel opponentScoreLabel;
	[SerializeField]
	GameObject opponentInfoGroup;
	[SerializeField]
	GameObject opponentScoreGroup;
	[SerializeField]
	UISprite opponentAvatar;
	[SerializeField]
	UIAtlas avatarAtlas;
	[SerializeField]
	UISprite playerAvatar;
	[HideInInspector]
	public int countNew = 0;
	
	/// <summary>
	/// Opponent data filled by startNewDuelResponse and handed to the results popup in DuelsEnd.
	/// </summary>
	string opponentName;
	int opponentAvatarId;
	int playerScoreCompare;
	TimeSpan playerTimeCompare;
	decimal betAmount;

	[HideInInspector]
	public bool 			checkPendingDataNow = true;
	private static DuelsResultsManager instance;
	/// <summary>
	/// Looked up once with FindObjectOfType and cached; stays null if no instance is in the scene.
	/// </summary>
	public static DuelsResultsManager 		Instance {
		get {
			if (instance == null) {
				instance = (DuelsResultsManager) FindObjectOfType(typeof(DuelsResultsManager));
			}
			
			return instance;
		}
	}

	public int opponentScore{get; private set;}
	public TimeSpan opponentTime {get; private set;}

	[SerializeField]
	private UILabel[] medalsLabels;

	void Awake()
	{
		// NotificationCenter calls the methods by these names, so OnDataReady and OnLeaguesLoaded
		// must keep them.
		NotificationCenter.DefaultCenter.AddObserver (this, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver (this, "OnLeaguesLoaded");
	}
	/// <summary>
	/// Index of the entry last updated by HandleNewResult, or -1; RehighlightResult uses it and
	/// yieldShowNewResultLabels clears it.
	/// </summary>
	private int newResultIndex = -1;
	void OnEnable(){
	}
	void OnDataReady()
	{
		// Cleared and recounted from scratch, so a repeated notification does not append
		// duplicates or double the tallies.
		recentResults.Clear ();
		
		App.Player.Properties.duelsWins = 0;
		App.Player.Properties.duelsLosses = 0;
		
		// playerScores sets the count; the other arrays are read through the Get methods, which
		// give NONE, 0 or an empty name past their own length.
		for (int i = 0; i < App.Player.Properties.playerScores.Length; i ++) {
			DuelsResultProperty p = new DuelsResultProperty();
			p.duelsFinalResult = GetFinalResult(i);
			p.playerScore = GetPlayerScore(i);
			p.playerTime = GetPlayerTime (i);
			p.opponentScore = GetOpponentScore (i);
			p.opponentTime = GetOpponentTime (i);
			p.opponentName = GetOpponentName (i);
			recentResults.Add(p);
			
			// Only WIN and LOSE are tallied; DRAW, PENDING and the *_NEW states leave the counts
			// untouched.
			if(p.duelsFinalResult == (int)ResultForDuelsGame.WIN){
				App.Player.Properties.duelsWins++;
			}
			else if(p.duelsFinalResult == (int)ResultForDuelsGame.LOSE)
			{
				App.Player.Properties.duelsLosses++ ;
			}
			
			if(i < RecentDuelsResultObjects.Length)
			{
				// Pending rows show the player's time and score with "?" for the opponent; tied
				// scores show both times because time then decides; other rows show scores only.
				// Minutes and Seconds are components, so 3725 seconds shows as (02:05) with the
				// hour dropped. An empty opponent name gives a dashed separator and blank scores.
				if(p.duelsFinalResult == (int)ResultForDuelsGame.PENDING){
					TimeSpan ts = TimeSpan.FromSeconds((double)p.playerTime);
					RecentDuelsResultObjects[i].SetSeparatorLabel(p.opponentName == string.Empty ? "---------------------------" : "-");
					RecentDuelsResultObjects[i].SetPlayerScoreLabel(p.opponentName == string.Empty ? string.Empty : "[fff799]("+ ts.Minutes.ToString ("D2") + ":" + ts.Seconds.ToString ("D2") + ")[-] " + p.playerScore.ToString ("###,##0"));
					RecentDuelsResultObjects[i].SetOppoScoreLabel(p.opponentName == string.Empty ? string.Empty : "?");
				}
				else if(p.playerScore == p.opponentScore)
				{	
					TimeSpan ts1 = TimeSpan.FromSeconds((double)p.playerTime);
					TimeSpan ts2 = TimeSpan.FromSeconds((double)p.opponentTime);
					RecentDuelsResultObjects[i].SetSeparatorLabel(p.opponentName == string.Empty ? "---------------------------" : "-");
					RecentDuelsResultObjects[i].SetPlayerScoreLabel(p.opponentName == string.Empty ? string.Empty : "[fff799]("+ ts1.Minutes.ToString ("D2") + ":" + ts1.Seconds.ToString ("D2") + ")[-] " + p.playerScore.ToString ("###,##0"));
					RecentDuelsResultObjects[i].SetOppoScoreLabel(p.opponentName == string.Empty ? string.Empty : p.opponentScore.ToString ("###,##0") + "[fff799] (" + ts2.Minutes.ToString ("D2") + ":" + ts2.Seconds.ToString ("D2") + ")[-]" );
				}else{
					RecentDuelsResultObjects[i].SetSeparatorLabel(p.opponentName == string.Empty ? "---------------------------" : "-");
					RecentDuelsResultObjects[i].SetPlayerScoreLabel(p.opponentName == string.Empty ? string.Empty : p.playerScore.ToString ("###,##0"));
					RecentDuelsResultObjects[i].SetOppoScoreLabel(p.opponentName == string.Empty ? string.Empty : p.opponentScore.ToString ("###,##0"));
				}
				RecentDuelsResultObjects[i].SetOpponent(p.opponentName == string.Empty ? "---------------------------" : p.opponentName);
				RecentDuelsResultObjects[i].SetResult(p.duelsFinalResult,winColor,loseColor,drawColor,regularColor,pendingColor,winNewColor,loseNewColor,drawNewColor);
				
			}
		}
		// Shown as wins then losses, e.g. "3 - 1".
		winsLossesLabel.text = App.Player.Properties.duelsWins.ToString() + " - " + App.Player.Properties.duelsLosses.ToString ();
		
		// Leagues are initialised before pending results are resolved against the freshly loaded
		// list.
		MonoSingleton<LeagueManager>.Instance.init ();
		CheckPendingData ();

	}
	
	/// <summary>
	/// The Get methods bounds-check against each array's own length and return a default past the
	/// end.
	/// </summary>
	int GetFinalResult(int index)
	{
		if (index < (int)App.Player.Properties.duelsFinalResults.Length) {
			return (int)(App.Player.Properties.duelsFinalResults [index]);
		} else {
			return -1;
		}
	}
	
	string GetOpponentName(int index)
	{
		if (index < (int)App.Player.Properties.opponentNames.Length) {
			return (App.Player.Properties.opponentNames [index]);
		} else {
			return string.Empty;
		}
	}
	
	decimal GetPlayerScore(int index)
	{
		if (index < (int)App.Player.Properties.playerScores.Length) {
			return (App.Player.Properties.playerScores [index]);
		} else {
			return 0;
		}
	}
	
	decimal GetPlayerTime(int index)
	{
		if (index < (int)App.Player.Properties.playerTimes.Length) {
			return (App.Player.Properties.playerTimes [index]);
		} else {
			return 0;
		}
	}
	decimal GetOpponentScore(int index)
	{
		if (index < (int)App.Player.Properties.opponentScores.Length) {
			return (App.Player.Properties.opponentScores [index]);
		} else {
			return 0;
		}
	}
	
	decimal GetOpponentTime(int index)
	{
		if (index < (int)App.Player.Properties.opponentTimes.Length) {
			return (App.Player.Properties.opponentTimes [index]);
		} else {
			return 0;
		}
	}
	/// <summary>
	/// The Set methods silently skip indexes past the array, so list entries beyond an array's
	/// length are never persisted.
	/// </summary>
	void SetFinalResult(int index, int finalResult)
	{
		if (index < (int)App.Player.Properties.duelsFinalResults.Length) {
			App.Player.Properties.duelsFinalResults [index] = finalResult;
		} 
	}
	
	void SetOpponentName(int index, string name)
	{
		if (index < (int)App.Player.Properties.opponentNames.Length) {
			App.Player.Properties.opponentNames [index] = name ;
		} 
	}
	
	void SetPlayerScore(int index, decimal score)
	{
		if (index < (int)App.Player.Properties.playerScores.Length) {
			App.Player.Properties.playerScores [index] = score;
		} 
	}
	
	void SetPlayerTime(int index, decimal time)
	{
		if (index < (int)App.Player.Properties.playerTimes.Length) {
			App.Player.Properties.playerTimes [index] = time;
		} 
	}
	void SetOpponentScore(int index, decimal score)
	{
		if (index < (int)App.Player.Properties.opponentScores.Length) {
			App.Player.Properties.opponentScores [index] = score;
		} 
	}
	
	void SetOpponentTime(int index, decimal time)
	{
		if (index < (int)App.Player.Properties.opponentTimes.Length) {
			App.Player.Properties.opponentTimes [index] = time;
		} 
	}

	/// <summary>
	/// Hides the opponent score, shows the opponent info group, and requests an opponent for this
	/// bet with the escaped player id; startNewDuelResponse receives the reply.
	/// </summary>
	public void startNewDuel(decimal betAmt){
		NGUITools.SetActive (opponentScoreGroup, false);
		NGUITools.SetActive(opponentInfoGroup,true);
		betAmount = betAmt;
		string apiRequest = string.Format ("/api/duels/{0}?user_id={1}",betAmount, WWW.EscapeURL(App.Player.id));
		App.ApiRequester.DoGet(apiRequest, startNewDuelResponse, false);
		Debug.Log ("DuelsResultManager startNewDuelResponse desireURL:" + apiRequest);
	}

	/// <summary>
	/// On a null, malformed or unsuccessful reply the opponent is built from the player's own
	/// stored score and time at the last index of opponentScores, under a localized generic name;
	/// otherwise it comes from dueler_score, dueler_game_time in seconds and dueler.
	/// </summary>
	void startNewDuelResponse (string method, Dictionary<string, object> response)
	{
		Debug.Log ("DuelsResultManager startNewDuelResponse ");
		// profile_avatar_id is used directly as an index into the atlas sprite list.
		playerAvatar.spriteName = avatarAtlas.spriteList[App.Player.Properties.profile_avatar_id].name;
		if(response == null || !response.ContainsKey("success") || !(bool)response["success"])
		{
			
			int index = App.Player.Properties.opponentScores.Length - 1;
			opponentTime = TimeSpan.FromSeconds((int)GetPlayerTime(index));
			opponentScore = (int)GetPlayerScore(index);
			// Random.Range with int bounds excludes the maximum, so the id is always a valid
			// sprite index.
			opponentAvatarId = UnityEngine.Random.Range(0, avatarAtlas.spriteList.Count);
			opponentName = Localization.Localize("opponent_short");
	
		}
		else
		{
			opponentScore = (int)(response["dueler_score"]);
			opponentTime = TimeSpan.FromSeconds((int)(response["dueler_game_time"]));
			opponentName = (string)(response["dueler"]);
			opponentAvatarId = UnityEngine.Random.Range(0, avatarAtlas.spriteList.Count);
		}

		// Runs after both branches, so a fallback opponent gets the same score floor as a server
		// one.
		ClampOpponentScore ();
		if (opponentAvatarId != -1 && opponentAvatarId < avatarAtlas.spriteList.Count) {
			opponentAvatar.spriteName = avatarAtlas.spriteList [opponentAvatarId].name;
		}
	}


	/// <summary>
	/// Sets a score floor by league: 5 bronze, 8 silver, 11 gold, 15 platinum, 20 diamond, 5 for
	/// any other type. When a draw from 0 to 99 is below 20 the floor becomes 0. A score under the
	/// floor is raised to floor plus a draw from 0 to 5, e.g. gold with score 7 becomes 11 to 16.
	/// </summary>
	public void ClampOpponentScore()
	{
		int scoreRange = 5;
		switch(Solitaire.Instance.duelsLeagueType)
		{

		case League.Type.BRONZE:
			scoreRange = 5;
			break;
		case League.Type.SILVER:
			scoreRange = 8;
			break;
		case League.Type.GOLD:
			scoreRange = 11;
			break;
		case League.Type.PLATINUM:
			scoreRange = 15;
			break;
		case League.Type.DIAMOND:
			scoreRange = 20;
			break;
		}

		if(RandomSet.singleInRange(0, 99) < 20)
		{
			scoreRange = 0;
		}

		if(opponentScore < scoreRange)
		{
			opponentScore = scoreRange + RandomSet.singleInRange(0, 5);
		}

		opponentScoreLabel.text = opponentScore.ToString ();
	}

	/// <summary>
	/// Only starts when the opponent time is positive. The slice is a thousandth of that time, so a
	/// 300 second time gives 0.3 second slices and about 1000 rolls over the duel.
	/// </summary>
	public void startOpponetGame()
	{
		if (opponentTime.TotalSeconds > 0) {
			showDuelOpponentScore ();
			opponentCurrentScore = 0;
			opponentScoreTimeSlice = (float)opponentTime.TotalSeconds/1000;
			opponentScoreTime = 0;
			opponentScoreProgress = 0;
			opponentScoreLabel.text = "0";
		}
	}

	void showDuelOpponentScore(){
		
		NGUITools.SetActive(opponentScoreGroup,true);
		NGUITools.SetActive(opponentInfoGroup,false);
	}

	int opponentCurrentScore;
	float opponentScoreTimeSlice = 1;
	float opponentScoreTime;
	float opponentScoreProgress;
	/// <summary>
	/// Called every frame from Update and returns at once once the target score is reached.
	/// </summary>
	void UpdateOpponentScore()
	{
		if (opponentCurrentScore >= opponentScore) {
			return;
		}

		opponentScoreTime += Time.deltaTime;
		opponentScoreProgress += Time.deltaTime;
		int rndValue = 10;
		// In the last tenth of the opponent's time the base chance per roll rises from 10 to 100
		// out of 1000, so the count catches up.
		if(opponentScoreProgress/opponentTime.TotalSeconds > 0.90f)
		{
			rndValue = 100;
		}
		// Past the full time the label jumps straight to the final score.
		if (opponentScoreProgress > opponentTime.TotalSeconds) {
			opponentCurrentScore = opponentScore;
			opponentScoreLabel.text = opponentScore.ToString ();
			return;
		}

		// Each whole elapsed slice gets one roll, and a point is added when the draw from 0 to 999
		// is below rndValue plus twice the current score; early on at score 5 that is below 20.
		while(opponentScoreTime > opponentScoreTimeSlice && opponentCurrentScore < opponentScore)
		{
			opponentScoreTime -= opponentScoreTimeSlice;

			if(RandomSet.singleInRange(0, 999) < rndValue + opponentCurrentScore * 2)
			{
				opponentCurrentScore += 1;
				opponentScoreLabel.text = opponentCurrentScore.ToString ();
			}
		}
	}

	/// <summary>
	/// Opens the popup with both sides first, then sends the score and the time in seconds as a
	/// PUT; the score is truncated by the int cast and Convert.ToInt32 rounds the time.
	/// </summary>
	public void DuelsEnd(decimal score, TimeSpan timeSpent, decimal betAmt){
		playerScoreCompare = (int)score;
		playerTimeCompare = timeSpent;
		betAmount = betAmt;

		DuelsResultsPopup popup = ConnectionlessPopupManager.GetWindow<DuelsResultsPopup>();
		popup.InitDuelsInformation (playerScoreCompare, playerTimeCompare, betAmount, opponentScore, opponentTime, opponentAvatarId, opponentName);

		string apiRequest = string.Format ("/api/duels/{0}", betAmount );

		Dictionary<string,object> formData = new Dictionary<string, object>();
		formData.Add ( "user_id" , App.Player.id );
		formData.Add ( "score" , playerScoreCompare );
		formData.Add ( "game_time" , System.Convert.ToInt32 (timeSpent.TotalSeconds) );
		formData.Add ( "_method" , "PUT" );
		
		App.ApiRequester.DoPut (apiRequest,formData,DuelsEndResponse,10,false);

	}
	
	/// <summary>
	/// A failed send is only logged; nothing is retried or stored.
	/// </summary>
	void DuelsEndResponse(string method, Dictionary<string, object> response)
	{
		if(response == null || !response.ContainsKey("success") || !(bool)response["success"])
		{
			Debug.Log ("Fail Send Duel Player Results");
		}
	}

	/// <summary>
	/// Without updateResult the result is inserted as newest, tallied, trimmed to the array size
	/// and saved. With updateResult it looks for an entry in the matching *_NEW state
	/// (newFinalResult plus 4, so WIN looks for WIN_NEW) with identical numbers and name, sets it
	/// to the plain result, tallies it and records its index for highlighting; if none matches
	/// nothing changes.
	/// </summary>
	public void HandleNewResult(ResultForDuelsGame newFinalResult, decimal newPlayerScore, decimal newPlayerTime, decimal newOpponentScore, decimal newOpponentTime, string newOpponentName, bool updateResult=false)
	{
		if (!updateResult) {
			DuelsResultProperty p = new DuelsResultProperty ();
			p.duelsFinalResult = (int)newFinalResult;
			p.playerScore = newPlayerScore;
			p.playerTime = newPlayerTime;
			p.opponentScore = newOpponentScore;
			p.opponentTime = newOpponentTime;
			p.opponentName = newOpponentName;
			recentResults.Insert (0, p);
		
			if (newFinalResult == ResultForDuelsGame.WIN) {
				App.Player.Properties.duelsWins += 1;
			} else if (newFinalResult == ResultForDuelsGame.LOSE) {
				App.Player.Properties.duelsLosses += 1;
			}
			ArrangeResultsAndFix ();
			UpdateResultUIAndSave ();
		} else {
			int tmp = getIndexInResults(newFinalResult+4,newPlayerScore,newPlayerTime,newOpponentScore,newOpponentTime,newOpponentName);
			if(tmp != -1)
			{
				newResultIndex = tmp;
				recentResults[newResultIndex].duelsFinalResult = (int)newFinalResult;
				SetFinalResult(newResultIndex,recentResults[newResultIndex].duelsFinalResult);
				if (newFinalResult == ResultForDuelsGame.WIN) {
					App.Player.Properties.duelsWins += 1;
				} else if (newFinalResult == ResultForDuelsGame.LOSE) {
					App.Player.Properties.duelsLosses += 1;
				}
				UpdateResultUIAndSave ();
			}
		}
	}

	/// <summary>
	/// Removes every entry with an empty opponent name, restarting the scan from 0 after each
	/// removal, then pads with blank entries or drops the oldest from the end so the count equals
	/// opponentNames' length. With 10 slots and 10 named entries plus a new one, the oldest is
	/// dropped.
	/// </summary>
	void ArrangeResultsAndFix()
	{
		int arrSize = App.Player.Properties.opponentNames.Length;
		for (int i = 0; i < recentResults.Count; ++i) {
			if(recentResults[i].opponentName == string.Empty)
			{
				recentResults.RemoveAt(i);
				i = -1;
			}
		}
		int needed = recentResults.Count - arrSize;
		if(needed < 0)
		{
			for(int i = needed; i < 0; ++i)
			{
				recentResults.Add(new DuelsResultProperty());
			}
		}else if(needed > 0)
		{
			for(int i = 0; i < needed; ++i)
			{
				recentResults.RemoveAt(recentResults.Count - 1);
			}
		}
	}

	/// <summary>
	/// Returns the first entry whose six fields all equal the arguments exactly, or -1; decimals
	/// compare by value.
	/// </summary>
	int getIndexInResults(ResultForDuelsGame newFinalResult, decimal newPlayerScore, decimal newPlayerTime, decimal newOpponentScore, decimal newOpponentTime, string newOpponentName)
	{
		for(int i = 0; i < recentResults.Count; ++i)
		{
			if(recentResults[i].duelsFinalResult == (int)newFinalResult 
			   && recentResults[i].playerScore == newPlayerScore 
			   && recentResults[i].playerTime == newPlayerTime 
			   && recentResults[i].opponentScore == newOpponentScore 
			   && recentResults[i].opponentTime == newOpponentTime 
			   && recentResults[i].opponentName == newOpponentName)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Uses the same row formatting as OnDataReady, then writes each list entry back to the arrays
	/// at its index and saves; call it after any change to recentResults so the arrays match the
	/// list.
	/// </summary>
	public void UpdateResultUIAndSave()
	{
		for (int i = 0; i < recentResults.Count; ++i) {
			
			if(i < RecentDuelsResultObjects.Length)
			{
				if(recentResults[i].duelsFinalResult == (int)ResultForDuelsGame.PENDING){
					TimeSpan ts = TimeSpan.FromSeconds((double)recentResults[i].playerTime);
					RecentDuelsResultObjects[i].SetSeparatorLabel(recentResults[i].opponentName == string.Empty ? "---------------------------" : "-");
					RecentDuelsResultObjects[i].SetPlayerScoreLabel(recentResults[i].opponentName == string.Empty ? string.Empty : "[fff799]("+ ts.Minutes.ToString ("D2") + ":" + ts.Seconds.ToString ("D2") + ")[-] " + recentResults[i].playerScore.ToString ("###,##0"));
					RecentDuelsResultObjects[i].SetOppoScoreLabel(recentResults[i].opponentName == string.Empty ? string.Empty : "?");
				}
				else if(recentResults[i].playerScore == recentResults[i].opponentScore)
				{	
					TimeSpan ts1 = TimeSpan.FromSeconds((double)recentResults[i].playerTime);
					TimeSpan ts2 = TimeSpan.FromSeconds((double)recentResults[i].opponentTime);
					RecentDuelsResultObjects[i].SetSeparatorLabel(recentResults[i].opponentName == string.Empty ? "---------------------------" : "-");
					RecentDuelsResultObjects[i].SetPlayerScoreLabel(recentResults[i].opponentName == string.Empty ? string.Empty : "[fff799]("+ ts1.Minutes.ToString ("D2") + ":" + ts1.Seconds.ToString ("D2") + ")[-] " + recentResults[i].playerScore.ToString ("###,##0"));
					RecentDuelsResultObjects[i].SetOppoScoreLabel(recentResults[i].opponentName == string.Empty ? string.Empty : recentResults[i].opponentScore.ToString ("###,##0") + "[fff799] (" + ts2.Minutes.ToString ("D2") + ":" + ts2.Seconds.ToString ("D2") + ")[-]" );
				}else{
					RecentDuelsResultObjects[i].SetSeparatorLabel(recentResults[i].opponentName == string.Empty ? "---------------------------" : "-");
					RecentDuelsResultObjects[i].SetPlayerScoreLabel(recentResults[i].opponentName == string.Empty ? string.Empty : recentResults[i].playerScore.ToString ("###,##0"));
					RecentDuelsResultObjects[i].SetOppoScoreLabel(recentResults[i].opponentName == string.Empty ? string.Empty : recentResults[i].opponentScore.ToString ("###,##0"));
				}
				RecentDuelsResultObjects[i].SetOpponent(recentResults[i].opponentName == string.Empty ? "---------------------------" : recentResults[i].opponentName);
				RecentDuelsResultObjects[i].SetResult(recentResults[i].duelsFinalResult,winColor,loseColor,drawColor,regularColor,pendingColor,winNewColor,loseNewColor,drawNewColor);
			}
			SetFinalResult (i, recentResults [i].duelsFinalResult);
			SetPlayerScore (i, recentResults [i].playerScore);
			SetPlayerTime (i, recentResults [i].playerTime);
			SetOpponentScore (i, recentResults [i].opponentScore);
			SetOpponentTime (i, recentResults [i].opponentTime);
			SetOpponentName (i, recentResults [i].opponentName);
		}
		App.Player.Properties.Save();
		winsLossesLabel.text = App.Player.Properties.duelsWins.ToString() + " - " + App.Player.Properties.duelsLosses.ToString ();
	}

	/// <summary>
	/// True only when newResultIndex points at an existing row.
	/// </summary>
	public bool ReadyToHighlight(){
		if (newResultIndex >= RecentDuelsResultObjects.Length)
			return false;
		if (newResultIndex < 0)
			return false;
		return true;
	}
	/// <summary>
	/// After the effect starts, Invoke calls yieldShowNewResultLabels by name half a second later,
	/// which shows the labels and clears the index.
	/// </summary>
	public void RehighlightResult(){
		if (!ReadyToHighlight ()) {
			return;
		}
		RecentDuelsResultObjects [newResultIndex].PlayEffect ();
		Invoke ("yieldShowNewResultLabels", 0.5f);
	}

	void ResetResultColors()
	{
		for(int i = 0; i < RecentDuelsResultObjects.Length; ++i)
		{
			RecentDuelsResultObjects[i].SetColor(regularColor);
		}
	}

	
	/// <summary>
	/// Acts on the row at newResultIndex, not on a passed index.
	/// </summary>
	void ToggleNewResultLabels(bool isActive){
		RecentDuelsResultObjects [newResultIndex].SetActiveLabels (isActive);
	}
	
	void yieldShowNewResultLabels(){
		ToggleNewResultLabels (true);
		newResultIndex = -1;
	}
	/// <summary>
	/// Resets every row to the regular colour, highlights the given row, then hides the labels of
	/// the row at newResultIndex.
	/// </summary>
	void UpdateResultUIColors(int index)
	{
		ResetResultColors();
		if(index >= RecentDuelsResultObjects.Length)
			return;
		RecentDuelsResultObjects [index].SetColor (highlightColor);
		ToggleNewResultLabels (false);
	}




	/// <summary>
	/// Serializable so the labels of each row can be assigned in the inspector.
	/// </summary>
	[Serializable]
	public class DuelsResultObject
	{
		public UILabel resultLabel;
		public UILabel playerScoreLabel;
		public UILabel oppoScoreLabel;
		public UILabel separatorLabel;
		public UILabel opponentLabel;
		public GameObject highlightEffect;

		public void SetPlayerScoreLabel(string score){
			playerScoreLabel.text = score;
		}
		public void SetOppoScoreLabel(string score){
			oppoScoreLabel.text = score;
		}
		
		public void SetSeparatorLabel(string separator){
			separatorLabel.text = separator;
		}

		public void SetOpponent(string opponent){
			opponentLabel.text = opponent;
		}
		
		/// <summary>
		/// Maps the stored int to localized text and a colour; *_NEW states get a leading "*", and
		/// NONE or any other value shows "------" in the regular colour.
		/// </summary>
		public void SetResult(int finalResult, Color winResultColor, Color loseResultColor, Color drawResultColor, Color regResultColor, Color pendingResultColor, Color winNewResultColor, Color loseNewResultColor, Color drawNewResultColor){

			switch((ResultForDuelsGame)finalResult)
			{
				case ResultForDuelsGame.WIN:
					resultLabel.text = Localization.Localize("win_duels");
					resultLabel.color = winResultColor;
					break;
				case ResultForDuelsGame.LOSE:

					resultLabel.text = Localization.Localize("lose_duels");
					resultLabel.color = loseResultColor;

					break;
				case ResultForDuelsGame.DRAW:
						resultLabel.text = Localization.Localize("draw_duels");
						resultLabel.color = drawResultColor;

					break;
				
				case ResultForDuelsGame.PENDING:
					resultLabel.text = Localization.Localize("pending_duels");
					resultLabel.color = pendingResultColor;
					break;
				
				case ResultForDuelsGame.WIN_NEW:
					resultLabel.text = "*"+Localization.Localize("win_duels");
					resultLabel.color = winNewResultColor;
					break;
					
				case ResultForDuelsGame.LOSE_NEW:
					resultLabel.text = "*"+Localization.Localize("lose_duels");
					resultLabel.color = loseNewResultColor;
					
					break;
				case ResultForDuelsGame.DRAW_NEW:
					resultLabel.text = "*"+Localization.Localize("draw_duels");
					resultLabel.color = drawNewResultColor;
				
					break;

				default:
				resultLabel.text = "------";
				resultLabel.color = regResultColor;
				
					break;
			}
		}
		
		/// <summary>
		/// Leaves resultLabel alone so the result keeps its own colour.
		/// </summary>
		public void SetColor(Color c)
		{
			separatorLabel.color = c;
			playerScoreLabel.color = c;
			oppoScoreLabel.color = c;
			opponentLabel.color = c;
		}
		
		/// <summary>
		/// Only switches the effect on; nothing here switches it off.
		/// </summary>
		public void PlayEffect()
		{
			NGUITools.SetActive(highlightEffect, true);
		}

		public void SetActiveLabels(bool isActive)
		{
			NGUITools.SetActive(separatorLabel.gameObject,isActive);
			NGUITools.SetActive(playerScoreLabel.gameObject,isActive);
			NGUITools.SetActive(oppoScoreLabel.gameObject,isActive);
			NGUITools.SetActive(opponentLabel.gameObject,isActive);
		}



	}

	/// <summary>
	/// Compares seconds since local midnight, e.g. 14:30:05 gives 52205. A pending duel resolves
	/// when the time since playerPendingEnd is negative (the clock passed midnight) or exceeds
	/// opponent time minus player time: end 52000, opponent 300, player 180 waits 120 seconds, so
	/// at 52205 it resolves. A higher score wins and equal scores go to the lower time; equal both
	/// is a draw. Because matching also accepts entries already in a *_NEW state, repeated calls
	/// recount them rather than adding more.
	/// </summary>
	void CheckPendingData()

	{
		countNew = 0;
		
		decimal timeCompareToZero;
		int i, tmp, k;
		
		timeCompareToZero = DateTime.Now.Second + DateTime.Now.Minute * 60 + DateTime.Now.Hour * 3600;
		
		for (i = 0; i < App.Player.Properties.playerPendingEnd.Count; i++)
		{
				if (timeCompareToZero - App.Player.Properties.playerPendingEnd[i] < 0 || timeCompareToZero - App.Player.Properties.playerPendingEnd[i] > App.Player.Properties.opponentPendingTimes[i] - App.Player.Properties.playerPendingTimes[i]) 
				{
					tmp = -1;
					for (k = 3; k <= 6; k++)
					{
						tmp = getIndexInResults((ResultForDuelsGame)k, App.Player.Properties.playerPendingScores [i], App.Player.Properties.playerPendingTimes [i], App.Player.Properties.opponentPendingScores [i], App.Player.Properties.opponentPendingTimes [i], App.Player.Properties.opponentPendingNames [i]);
						if (tmp != -1)
							break;
					}
					if (tmp != -1)
					{
						countNew ++;
						if (App.Player.Properties.opponentPendingScores [i] < App.Player.Properties.playerPendingScores [i] || (App.Player.Properties.opponentPendingScores [i] == App.Player.Properties.playerPendingScores [i] && App.Player.Properties.opponentPendingTimes [i] > App.Player.Properties.playerPendingTimes[i]))
						{
							App.Player.Properties.duelsPendingResults [i] = recentResults[tmp].duelsFinalResult = (int)ResultForDuelsGame.WIN_NEW;
						}else if (App.Player.Properties.opponentPendingScores [i] > App.Player.Properties.playerPendingScores [i] || (App.Player.Properties.opponentPendingScores [i] == App.Player.Properties.playerPendingScores [i] && App.Player.Properties.opponentPendingTimes [i] < App.Player.Properties.playerPendingTimes[i]))
						{
							App.Player.Properties.duelsPendingResults [i] = recentResults[tmp].duelsFinalResult = (int)ResultForDuelsGame.LOSE_NEW;
						}else 
						{
							App.Player.Properties.duelsPendingResults [i] = recentResults[tmp].duelsFinalResult = (int)ResultForDuelsGame.DRAW_NEW;
						}
						SetFinalResult (tmp, recentResults[tmp].duelsFinalResult);
						UpdateResultUIAndSave ();
					}
				} 
		}
		// With new results the leaderboard button is hidden and the new-results button shows the
		// count; the other branch does not show the leaderboard button again.
		if (countNew > 0) {
			
			leaderboardButton.SetActive(false);
			newResultsCollider.gameObject.SetActive(true);
			newResultsLabel.text = Localization.Localize("new_results") + " (" + countNew.ToString() + ")";
			newResultsButton.UpdateColor(true);
		} else {
			newResultsCollider.gameObject.SetActive(false);

			newResultsLabel.text = Localization.Localize("new_results");
			newResultsButton.UpdateColor(false);
		}
	}
	
	/// <summary>
	/// Pending checks come before the opponent score step each frame.
	/// </summary>
	void Update()
	{
		if (checkPendingDataNow) {
			MonoSingleton<LeagueManager>.Instance.init ();
			CheckPendingData ();

		}
		UpdateOpponentScore();
	}

	public int getOppoAvatarID(){
		return opponentAvatarId;
	}

	/// <summary>
	/// Fills medal counts by league index, so medalsLabels needs at least as many entries as there
	/// are leagues.
	/// </summary>
	void OnLeaguesLoaded()
	{
		for(int i = 0; i < MonoSingleton<LeagueManager>.Instance.getLeagues().Count; ++i)
		{
			medalsLabels[i].text = MonoSingleton<LeagueManager>.Instance.getLeagues()[i].numberOfMedals.ToString();
		}
	}


}
