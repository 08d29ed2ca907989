/*
 * Keeps one player's coins, keys, powerups, scrapbooks, eggs, high scores, classic times and duel
 * records, and moves them between memory, PlayerPrefs and server dictionaries. The constructor
 * fills the object either with defaults (CreateNew) or from PlayerPrefs (LoadFromLocal), and Save
 * writes every field back under the same keys. Server data arrives through Update, which merges a
 * diff field by field and never lowers lifetime tournaments or rank goal; Encode builds the
 * outgoing dictionary. Pending duel results live in nine parallel lists that StoreDuelsPendingData
 * and RemoveDuelsPendingData change together, so one index describes one duel. The last-more-games
 * time uses UnixTimeZero as an unset marker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using pririto.storage;

/// <summary>
/// Most fields are public and changed directly by callers; nothing is persisted until Save runs.
/// </summary>
[System.Serializable]
public class PlayerProperties{
    // PlayerPrefs key
    const string last_more_games_key = "last_more_games";
    /// <summary>
    /// These two keys name both the PlayerPrefs entries and the JSON fields read in Update and
    /// written in Encode, so renaming one changes local storage and server data at once.
    /// </summary>
    const string one_card_score_key = "classic_1cs";
    const string three_card_score_key = "classic_3cs";

    /// <summary>
    /// Both constructor branches overwrite this initial value: CreateNew uses Economy.initialCoins
    /// and LoadFromLocal falls back to 0.
    /// </summary>
    public int coins = 10;
    public int keys = 10;
    public int freeCards;
    /// <summary>
    /// Maps powerup id to count; ParsePowerups replaces the whole dictionary, so a reference taken
    /// earlier stops reflecting this object.
    /// </summary>
    public Dictionary<string, int> powerups = new Dictionary<string, int>();
    [SerializeField]
    private Dictionary<string, Dictionary<string, object>> scrapbooks = new Dictionary<string, Dictionary<string, object>>(); // Hashtable of string:scrapbook object:Hashtable
    [SerializeField]
    private Dictionary<int/*key*/, System.DateTime/*value*/> eggs = new Dictionary<int, System.DateTime>();
    private string _profile_name = "default";
    [SerializeField]
    public int profile_avatar_id = 1;
    /// <summary>
    /// Ten slots; ParseHighScores zeroes them first and ignores any stored entries past the tenth.
    /// </summary>
    public decimal[] highScores = new decimal[10];
    /// <summary>
    /// Seconds; the default fill is 120 * 3600 = 432000 per slot.
    /// </summary>
    public int[] gameTimes = new int[10];
    public int freeEgg;
    public bool receivedHDAward = false;
    public int lifetimeTournaments;
    private bool hasEnteredVegas, hasEnteredClassic;
    private bool newSession;
    private bool firstSession;
    /// <summary>
    /// Raised by server diffs but never lowered by them.
    /// </summary>
    public decimal rank_goal;

    // Duels properties
    public decimal[] duelsFinalResults = new decimal[]{-1,-1,-1,-1,-1};
    public decimal[] playerScores = new decimal[5];
    public decimal[] playerTimes = new decimal[5];
    public decimal[] opponentScores = new decimal[5];
    public decimal[] opponentTimes = new decimal[5];
    public string[] opponentNames = new string[]{string.Empty, string.Empty, 
        string.Empty, string.Empty, string.Empty};
    public int duelsWins;
    public int duelsLosses;

    public int[] classicTimesThreeCards = new int[5];
    public int[] classicTimesOneCard = new int[5];

    // Store duels results
    public List<decimal> duelsPendingResults = new List<decimal>();
    public List<decimal> playerPendingEnd = new List<decimal>();
    public List<decimal> playerPendingScores = new List<decimal>();
    public List<decimal> playerPendingTimes = new List<decimal>();
    public List<decimal> opponentPendingScores = new List<decimal>();
    public List<decimal> opponentPendingTimes = new List<decimal>();
    public List<string> opponentPendingNames = new List<string>();
    public List<string> opponentPendingAvatars = new List<string>();
    public List<decimal> duelsPendingBets = new List<decimal>();

    /// <summary>
    /// UnixTimeZero means not yet set; only then does SetLastMoreGamesFromDiff accept a value from
    /// a diff.
    /// </summary>
    public System.DateTime last_more_games_bonus = JsonDictionary.UnixTimeZero;

    /// <summary>
    /// Initializes a new instance of the <see cref="PlayerProperties"/> class.
    /// </summary>
    /// <param name="isPlayerNew">True if it's new player</param>
    public PlayerProperties(bool isPlayerNew) {
        // New players get defaults in memory only; nothing is written to PlayerPrefs until Save.
        if (isPlayerNew) {
            this.CreateNew();
        } else {
            this.LoadFromLocal();
        }

        // Set after either branch so the first read of NewSession returns true exactly once per
        // constructed object.
        this.newSession = true;
    }

    /// <summary>
    /// Uses Add, so jsonPlayer must not already hold any of these keys or Dictionary.Add throws
    /// ArgumentException.
    /// </summary>
    public void Encode(ref Dictionary<string, object> jsonPlayer) {
        jsonPlayer.Add("coins", coins);
        jsonPlayer.Add("keys", keys);
        jsonPlayer.Add("powerups", powerups);
        jsonPlayer.Add("rank_goal", rank_goal);
        // High scores and both classic arrays are sent as JSON strings nested inside the object,
        // while powerups go in as a dictionary.
        jsonPlayer.Add("high_scores", Json.Serialize(highScores));
        // Written with the default DateTime format, while PlayerPrefs stores it with the sortable
        // "s" format.
        jsonPlayer.Add(last_more_games_key, last_more_games_bonus.ToString());
        jsonPlayer.Add("player_free_cards", freeCards);
        jsonPlayer.Add(three_card_score_key, Json.Serialize(classicTimesThreeCards));
        jsonPlayer.Add(one_card_score_key, Json.Serialize(classicTimesOneCard));
        
        EditorLog("ENCODE ~ last_more_games, "+last_more_games_bonus.ToString());
    }

    /// <summary>
    /// Updates the player properties based on the diff passed as a parameter
    /// </summary>
    /// <param name="diff">The object containing the values for update</param>
    public void UpdateData(IDictionary diff) 
    {
        SetLastMoreGamesFromDiff (diff);
    }

    /// <summary>
    /// Updates the player properties based on the diff passed as a parameter
    /// </summary>
    /// <param name="diff">The object containing the values for update</param>
    public void Update(IDictionary diff) {        
        // Indexing a missing key of a non-generic IDictionary over a Dictionary yields null, so an
        // absent "keys" or "coins" keeps the local value.
        this.keys = diff["keys"] != null ? int.Parse(diff["keys"].ToString()) : this.keys;
        this.coins = diff["coins"] != null ? int.Parse(diff["coins"].ToString()) : this.coins;

        // Replaces the local powerup set with the server's, so counts gained locally but not yet
        // on the server are dropped.
        if (diff["powerups"] != null) {
            this.ParsePowerups(diff["powerups"] as IDictionary);
        }

        // A missing key leaves 0, which can never pass the check below. Example: local 7 and
        // server 5 keep 7; server 9 raises it to 9.
        int serverLifetimes = 0;
        if (diff.Contains("lifetime_tournaments")) {
            serverLifetimes = int.Parse(diff["lifetime_tournaments"].ToString());
        }

        // we should never lose lifetimes
        if (serverLifetimes > this.lifetimeTournaments) {
            this.lifetimeTournaments = serverLifetimes;
        }

        // Unlike lifetime tournaments, free cards take the server value even when it is lower.
        if (diff.Contains("player_free_cards")) {
            this.freeCards = int.Parse(diff["player_free_cards"].ToString());
        }

        if (diff.Contains("rank_goal")) {
            // NumberStyles.Float accepts decimal points and exponents, so values such as "1.5E+2"
            // parse; the goal only rises.
            decimal rank_goal_server = decimal.Parse(diff["rank_goal"].ToString(), System.Globalization.NumberStyles.Float);
            if (rank_goal_server > rank_goal)
                rank_goal = rank_goal_server;
        }

        if (diff.Contains("high_scores"))
        {
            // The field comes as a JSON string, as Encode sends it, so ParseHighScores
            // deserializes it a second time.
            ParseHighScores(diff["high_scores"].ToString());
        }

        if (diff.Contains(one_card_score_key))
        {
            // This field must be a list. Any other value makes the cast null, and the parser then
            // reads the PlayerPrefs copy instead.
            ParseClassicOneCard(diff[one_card_score_key] as IList);
        }

        if (diff.Contains(three_card_score_key))
        {
            ParseClassicThreeCard(diff[three_card_score_key] as IList);
        }

        // Runs after the other fields so the timestamp is settled before listeners are notified.
        SetLastMoreGamesFromDiff (diff);

        // Posted after all fields are merged so listeners see the new values; exceptions are
        // logged and swallowed so Update itself does not throw.
        try{
            NotificationCenter.DefaultCenter.PostNotification(null, "OnServerDataReceived");
        }catch(System.Exception e){
            UnityEngine.Debug.LogError("PlayerProperties.Update : " + e.Message + ", " + e.StackTrace);
        }
    }

    /// <summary>
    /// Returns true only once after the flag is set, clearing it in the same call.
    /// </summary>
    public bool ReceivedHDGift()
    {
        if (receivedHDAward == true)
        {
            receivedHDAward = false;
            return true;
        }
        return false;
    }

    /*
     * Powerup
     */
    public int getPowerupQuantity(string id) {
        if (!this.powerups.ContainsKey(id)) {
            return 0;
        }

        return this.powerups[id];
    }
    
    /// <summary>
    /// Sums the counts of all ids; an empty set gives 0.
    /// </summary>
    public int getPowerupTotalQuantity() {
        int total = 0;
        foreach (KeyValuePair<string, int> kv in this.powerups) {
            total += kv.Value;
        }

        return total;
    }

    /// <summary>
    /// POWERUP_NAMES, POWERUPS_FEATURE_NAMES and POWERUP_WEIGHTS are read with the same index i, so
    /// they must stay in the same order and length.
    /// </summary>
    public string gainRandomPowerup() {
        RandomSet randomSet = new RandomSet();
        randomSet.replacement = true;

        for (int i = 0; i < Solitaire.POWERUP_NAMES.Length; i++) {
            if (FeatureLocker.IsFeatureUnlocked(Solitaire.POWERUPS_FEATURE_NAMES[i], 1)) {
                // Only indexes whose feature is unlocked at level 1 go in, so roll can return only
                // those indexes into POWERUP_NAMES.
                randomSet.add(i, Solitaire.POWERUP_WEIGHTS[i]);
            }
        }

        int randomType = randomSet.roll();

        string id = Solitaire.POWERUP_NAMES[randomType];
        // The first gain of an id creates it with count 1; later gains add 1.
        if (!powerups.ContainsKey(id)) {
            powerups.Add(id, 1);
        } else {
            powerups[id] = powerups[id] + 1;
        }

        return id;
    }

    private void ParsePowerups(IDictionary diff) {
        // Cleared before the null check, so a null diff leaves an empty powerup set.
        powerups = new Dictionary<string, int>();
        if (diff == null) {
            return;
        }

        Dictionary<string, object> powerupsDiff = diff as Dictionary<string, object>;
        foreach(KeyValuePair<string, object> kv in powerupsDiff) {
            // JSON numbers arrive boxed as long or double, so each value is converted through its
            // string form.
            powerups.Add(kv.Key, int.Parse(kv.Value.ToString()));
        }
    }

    public void RemovePowerup(string id) {
        if (this.powerups.ContainsKey(id)) {
            // Only ids already present are decremented; no lower bound is applied here.
            this.powerups[id]--;
        }
    }

    //For Updating the powerups after the transaction has been done.
    public void PurchasedPowerups(int amount){
        // Passes the amount to Solitaire.AddPowerups and does not change this object's dictionary
        // directly.
        Solitaire.AddPowerups(amount, true, 0, true);
    }

    /// <summary>
    /// Same result as getPowerupQuantity: 0 for an unknown id, otherwise the stored count.
    /// </summary>
    public int GetPowerupQuantity(string id) {
        if (!this.powerups.ContainsKey(id)) {
            return 0;
        }
        
        return this.powerups[id];
    }
    
    /// <summary>
    /// Same total as getPowerupTotalQuantity.
    /// </summary>
    public int GetPowerupTotalQuantity() {
        int total = 0;
        foreach (KeyValuePair<string, int> kv in this.powerups) {
            total += kv.Value;
        }
        
        return total;
    }
    
    /*
     * High score
     */
    private void ParseGameTimes(IList data = null) {
        // The array is recreated, so slots past the loaded list's length stay 0.
        this.gameTimes = new int[10];
        // Without the PlayerPrefs key every slot becomes 432000 seconds, and any passed data is
        // ignored.
        if (!PlayerPrefs.HasKey("player_high_score_game_times")) {
            Debug.LogError("NO KEY");
            for (int i = 0; i < this.gameTimes.Length; i++) {
                this.gameTimes[i] = 120 * 3600; //5 days
            }
        } else {
            // Passed data takes precedence over the stored JSON string.
            IList scores = data == null ? Json.Deserialize(PlayerPrefs.GetString("player_high_score_game_times", "[]")) as IList : data;
            for (int i = 0; i < scores.Count; i++) {
                this.gameTimes[i] = int.Parse(scores[i].ToString(), System.Globalization.NumberStyles.Float);
            }
        }
    }

    private void ParseClassicOneCard(IList data = null)
    {
        // The array is not reset first, so slots past the list's length keep their old values.
        // Example: a list [30, 45] changes slots 0 and 1 and leaves slots 2 to 4 as they were.
        IList scores = data == null ? Json.Deserialize(PlayerPrefs.GetString(one_card_score_key, "[]")) as IList : data;
        for(int i = 0; i < scores.Count; i++)
        {
            this.classicTimesOneCard[i] = int.Parse(scores[i].ToString(), System.Globalization.NumberStyles.Float);
        }
    }

    private void ParseClassicThreeCard(IList data = null)
    {
        // Works like ParseClassicOneCard, but fills the three-card array and reads its own key.
        IList scores = data == null ? Json.Deserialize(PlayerPrefs.GetString(three_card_score_key, "[]")) as IList : data;
        for(int i = 0; i < scores.Count; i++)
        {
            this.classicTimesThreeCards[i] = int.Parse(scores[i].ToString(), System.Globalization.NumberStyles.Float);
        }
    }

    /*
     * Scrapbook
     */
    public Dictionary<string, Dictionary<string, object>> Scrapbooks {
        // Returns the live dictionary, not a copy, so changes through it are what Save writes.
        get { return this.scrapbooks; }
    }

    public void AddScrapbook(string key, System.DateTime availableWhen) {
        // Overwrites any scrapbook already under this key, starting it again with no scraps.
        scrapbooks[key] = new Dictionary<string, object>{
            {"available", availableWhen},
            {"scraps", new List<int>()},
        };

        UnityEngine.Debug.LogWarning("Finished adding a scrapbook to the player " + Json.Serialize(scrapbooks[key]));
    }

    public void AddScrapPiece(string scrapbookId, int piece) {
        // The scrapbook id must already exist; a piece already present is not added again.
        if (!((this.Scrapbooks[scrapbookId]["scraps"] as IList).Contains(piece))) {
            (this.Scrapbooks[scrapbookId]["scraps"] as IList).Add(piece);
        }
    }

    /// <summary>
    /// Gets the current scrapbook the user is unlocking
    /// </summary>
    /// <returns>System.String; null if no scrapbooks are available</returns>
    public string GetCurrentScrapbook() {
        IDictionary available = this.GetAvailableScrapbooks();
        if (available.Keys.Count == 0) {
            return null;
        }

        IEnumerator collectionEnumerator = available.Keys.GetEnumerator();
        collectionEnumerator.MoveNext();
        string currentKey = collectionEnumerator.Current as string;
        foreach (KeyValuePair<string, object> kv in available as Dictionary<string, object>) {
            Dictionary<string, object> scrapbook = kv.Value as Dictionary<string, object>;
            Dictionary<string, object> currentScrapbook = available[currentKey] as Dictionary<string, object>;
            if ((System.DateTime)scrapbook["available"] > (System.DateTime)currentScrapbook["available"]) {
                currentKey = kv.Key;
            }
        }

        return currentKey;
    }

    /// <summary>
    /// Gets the remaining time for the user to unlock the current scrapbook
    /// </summary>
    /// <returns>System.TimeSpan</returns>
    public System.TimeSpan GetRemainingTimeForScrapbook() {
        // Needs at least one available scrapbook; otherwise GetCurrentScrapbook returns null and
        // indexing with a null key throws.
        Dictionary<string, object> unlockedScrapbook = this.Scrapbooks[this.GetCurrentScrapbook()];
        // The unlock window lasts seven days from the available time. Example: available three
        // days ago leaves about four days; once the window has passed the TimeSpan is negative.
        System.DateTime expiredAt = ((System.DateTime)unlockedScrapbook["available"]).AddDays(7);
        System.TimeSpan remaining = expiredAt - System.DateTime.UtcNow;

        return remaining;
    }

    public List<int> GetPlayerScrapsForScrapbook(string id) {
        if (this.scrapbooks.ContainsKey(id)) {
            // Returns the live list, so adding to it changes the scrapbook directly; an unknown id
            // gives null.
            return this.scrapbooks[id]["scraps"] as List<int>;
        } else {
            return null;
        }
    }

    /// <summary>
    /// Compares against UtcNow, so stored available times must be UTC. The check is strict, so a
    /// scrapbook available exactly now is not yet listed.
    /// </summary>
    public IDictionary GetAvailableScrapbooks() {
        IDictionary scrapbookList = new Dictionary<string, object>();
        foreach (KeyValuePair<string, Dictionary<string, object>> kv in this.scrapbooks) {
            if (System.DateTime.UtcNow > (System.DateTime)kv.Value["available"]) {
                scrapbookList.Add(kv.Key, kv.Value);
            }
        }
        return scrapbookList;
    }

    /// <summary>
    /// Parses the scrapbook diff from the server
    /// </summary>
    /// <param name="objects"></param>
    private void ParseScrapbooks(IDictionary objects) {
        // A null input leaves the current scrapbooks untouched, unlike ParsePowerups, which
        // empties its set first.
        if (objects == null) {
            return;
        }

        this.scrapbooks = new Dictionary<string, Dictionary<string, object>>();
        foreach (KeyValuePair<string, object> kv in objects as Dictionary<string, object>) {
            string key = kv.Key;
            List<int> scraps = new List<int>();
            Dictionary<string, object> collector = new Dictionary<string, object>();
            // The stored available value is read back through its string form and parsed with
            // DateTime.Parse.
            System.DateTime available = System.DateTime.Parse((kv.Value as IDictionary)["available"].ToString());
            collector.Add("scraps", scraps);
            collector.Add("available", available);
            IList scrapsIL = (kv.Value as IDictionary)["scraps"] as IList;
            // Each scrap id is converted through its string form because JSON numbers come back
            // boxed as non-int types.
            foreach (var prop in scrapsIL) {
                (collector["scraps"] as List<int>).Add(int.Parse(prop.ToString()));
            }
            this.scrapbooks[key] = collector;
        }
    }

    public Dictionary<int, System.DateTime> Eggs {
        get { return this.eggs; }
    }

    /// <summary>
    /// GetMaxId returns 0 for an empty set, so the first egg gets id 1; removing the highest egg
    /// lets its id be used again.
    /// </summary>
    public void AddEgg() {
        int maxId = this.GetMaxId(this.eggs);
        maxId++;
        System.DateTime hatchedAt = System.DateTime.UtcNow.AddSeconds(this.GetRandomSeconds());
        this.eggs.Add(maxId, hatchedAt);

        // The local notification is scheduled ten seconds before the hatch time.
        pririto.plugins.LocalNotificationsPlugin.PostNotification (pririto.plugins.NotificationType.EGG_HATCH, hatchedAt.AddSeconds (-10));
    }

    /// <summary>
    /// Gives 86400 plus up to 178000 seconds, so the result lies between 86400 and 264400 seconds,
    /// roughly 24 to 73 hours; the cast truncates the fraction.
    /// </summary>
    public int GetRandomSeconds() {
        int seconds = 86400; // 24 Hours
        seconds += (int)((Random.value)*89000f*2);
        return seconds;
    }

    public void RemoveEgg(int id) {
        if (this.eggs.ContainsKey(id)) {
            this.eggs.Remove(id);
        }
    }

    /// <summary>
    /// Starts at 0, so keys of zero or below never raise the result.
    /// </summary>
    private int GetMaxId(Dictionary<int, System.DateTime> collect) {
        int maxId = 0;
        foreach (KeyValuePair<int, System.DateTime> kv in collect) {
            if (kv.Key > maxId) {
                maxId = kv.Key;
            }
        }

        return maxId;
    }

    private void ParseEggs(IDictionary objects) {
        this.eggs = new Dictionary<int, System.DateTime>();
        foreach (KeyValuePair<string, object> kv in objects as Dictionary<string, object>) {
            // Keys are stored as JSON object keys, which are strings, so they are parsed back to
            // int.
            int key = int.Parse(kv.Key);
            System.DateTime eggAt = System.DateTime.Parse(kv.Value.ToString());
            this.eggs.Add(key, eggAt);
        }
    }

    //Parse high scores from server
    private void ParseHighScores(string scores = null) {
        // Zeroed first, so a missing source or a parse failure leaves zeros in the slots not yet
        // filled.
        highScores = new decimal[10];
        for (int i = 0; i < highScores.Length; i++)
        {
            highScores[i] = 0;
        }
        try {
            // A server string takes precedence; PlayerPrefs is read only when no string is passed.
            if (scores != null) {
                IList scoresIL = Json.Deserialize(scores) as IList;
                for (int i = 0; i < scoresIL.Count; i++) {
                    object val = scoresIL[i];
                    if (i < highScores.Length) {
                        highScores[i] = decimal.Parse(val.ToString(), System.Globalization.NumberStyles.Float);
                    }
                }
            } else if (PlayerPrefs.HasKey("player_high_score")) {
                IList scoresIL = Json.Deserialize(PlayerPrefs.GetString("player_high_score", "[]")) as IList;
                for (int i = 0; i < scoresIL.Count; i++) {
                    object val = scoresIL[i];
                    if (i < highScores.Length) {
                        highScores[i] = decimal.Parse(val.ToString(), System.Globalization.NumberStyles.Float);
                    }
                }
            }
        } catch (System.Exception e) {
            UnityEngine.Debug.LogError("NOT AN ERROR -> Couldn't format value, defaulting to another formatter. Exception is " + e.StackTrace);
        }
    }

    //Save high scores
    private void SaveHighScores() {
        // Stored as a JSON array of strings; ParseHighScores accepts this because it parses each
        // value through ToString.
        List<string> scores = new List<string>();
        foreach (decimal hs in this.highScores) {
            scores.Add(hs.ToString());
        }
        PlayerPrefs.SetString("player_high_score", Json.Serialize(scores));
    }

    /// <summary>
    /// Fills the caller's array in place, so the field passed in keeps the same array instance.
    /// </summary>
    private void ParseDuelsResults(
        string key, decimal[] arr, int arrSize, decimal defaultVal=0) {
        // Without the key every slot gets defaultVal; with it, only as many slots as stored values
        // are overwritten.
        if (!PlayerPrefs.HasKey(key)) {
            for (int i = 0; i < arr.Length; i++){
                arr[i] = defaultVal;
            }
        } else {
            IList scoresData = Json.Deserialize(PlayerPrefs.GetString(key, "[]")) as IList;
            for (int i = 0; i < scoresData.Count; i++) {
                arr[i] = decimal.Parse(scoresData[i].ToString(), System.Globalization.NumberStyles.Float);
            }
        }
    }

    //Opponent names
    private void ParseOpponentNames(string names = null) {
        // Always allocates five empty names and then fills them from PlayerPrefs when the key
        // exists.
        opponentNames = new string[5];
        if (!PlayerPrefs.HasKey("opponent_duels_names")) {
            for (int i = 0; i < opponentNames.Length; i++) {
                opponentNames[i] = string.Empty;
            }
        } else {
            IList scoresData = Json.Deserialize(PlayerPrefs.GetString(
                "opponent_duels_names", "[]")) as IList;
            for (int i = 0; i < scoresData.Count; i++) {
                opponentNames[i] = scoresData[i].ToString();
            }
        }
    }

    /// <summary>
    /// Appends to the lists without clearing them. listIsDecimal chooses which list is filled, and
    /// the other may be null.
    /// </summary>
    private void ParseDuelsPendingData(string key, List<decimal> dataListDec, 
        List<string> dataListStr = null, bool listIsDecimal = true) {
        if (!PlayerPrefs.HasKey(key)) {
            return;
        }
        IList scoresData = Json.Deserialize(PlayerPrefs.GetString(
            key, "[]")) as IList;
        for (int i = 0; i < scoresData.Count; i++) {
            if (listIsDecimal) {
                dataListDec.Add(decimal.Parse(scoresData[i].ToString(), System.Globalization.NumberStyles.Float));
            } else {
                dataListStr.Add(scoresData[i].ToString());
            }
        }
    }

    /// <summary>
    /// Appends one value to each of the nine lists so the new duel has the same index in all of
    /// them.
    /// </summary>
    public void StoreDuelsPendingData(decimal pendingResult, decimal playerEnd,
                                      decimal playerScores,   decimal playerTime,
                                      decimal opponentScores, decimal opponentTime,
                                      string opponentName,    string opponentAvatar,
                                      decimal duelsBet)
    {
        duelsPendingResults.Add(pendingResult);
        playerPendingEnd.Add(playerEnd);
        playerPendingScores.Add(playerScores);
        playerPendingTimes.Add(playerTime);
        opponentPendingScores.Add(opponentScores);
        opponentPendingTimes.Add(opponentTime);
        opponentPendingNames.Add(opponentName);
        opponentPendingAvatars.Add(opponentAvatar);
        duelsPendingBets.Add(duelsBet);
    }

    /// <summary>
    /// Removes the same index from all nine lists; an index out of range throws at the first list
    /// before any list changes.
    /// </summary>
    public void RemoveDuelsPendingData(int index)
    {
        duelsPendingResults.RemoveAt(index);
        playerPendingEnd.RemoveAt(index);
        playerPendingScores.RemoveAt(index);
        playerPendingTimes.RemoveAt(index);
        opponentPendingScores.RemoveAt(index);
        opponentPendingTimes.RemoveAt(index);
        opponentPendingNames.RemoveAt(index);
        opponentPendingAvatars.RemoveAt(index);
        duelsPendingBets.RemoveAt(index);
    }

    /*
     * New player properties values
     */
    private void CreateNew() {
        this.coins = Economy.initialCoins;
        this.keys = Economy.initialKeys;
        this.powerups = new Dictionary<string, int>();
        this.scrapbooks = new Dictionary<string, Dictionary<string, object>>();
        this.eggs = new Dictionary<int, System.DateTime>();
        this.freeEgg = 0;

        // Adding to the fresh dictionary means duplicate names in POWERUP_NAMES would throw.
        foreach(string kv in Solitaire.POWERUP_NAMES) {
            this.powerups.Add(kv, 5);
        }

        this._profile_name = "Player";
        this.profile_avatar_id = 0;
        this.lifetimeTournaments = 0;

        this.rank_goal = 1;

        this.highScores = new decimal[10];

        this.gameTimes = new int[10];
        for (int i = 0; i < this.gameTimes.Length; i++) {
            // 120 * 3600 = 432000 seconds per slot.
            this.gameTimes[i] = 120 * 3600; //5 days
        }
        this.freeCards = Economy.initialFreeCards;

        this.duelsFinalResults = new decimal[]{-1,-1,-1,-1,-1};
        this.playerScores = new decimal[5];
        this.playerTimes = new decimal[5];
        this.opponentScores = new decimal[5];
        this.opponentTimes = new decimal[5];
        this.opponentNames = new string[]{string.Empty, string.Empty, 
            string.Empty, string.Empty, string.Empty};
        this.duelsWins = 0;
        this.duelsLosses = 0;

        // Clears the pending lists instead of replacing them, so the list instances stay the same.
        duelsPendingResults.Clear();
        playerPendingEnd.Clear();
        playerPendingScores.Clear();
        playerPendingTimes.Clear();
        opponentPendingScores.Clear();
        opponentPendingTimes.Clear();
        opponentPendingNames.Clear();
        opponentPendingAvatars.Clear();
        duelsPendingBets.Clear();

        this.hasEnteredVegas = false;
        this.hasEnteredClassic = false;

        this.classicTimesOneCard = new int[5];
        this.classicTimesThreeCards = new int[5];

        this.firstSession = true;
    }

    /*
     * Local storage access
     */
    private void LoadFromLocal() {
        // Each read falls back to its default when the key is missing; a missing key makes coins
        // and keys 0.
        this.coins = PlayerPrefs.GetInt("player_coins", 0);
        this.keys = PlayerPrefs.GetInt("player_keys", 0);
        // A missing key gives "{}", so the parsers get an empty dictionary instead of null.
        this.ParsePowerups(Json.Deserialize(PlayerPrefs.GetString("player_powerups", "{}")) as IDictionary);
        this.ParseScrapbooks(Json.Deserialize(PlayerPrefs.GetString("player_scrapbooks", "{}")) as IDictionary);
        this.ParseEggs(Json.Deserialize(PlayerPrefs.GetString("player_eggs", "{}")) as IDictionary);
        this.freeEgg = PlayerPrefs.GetInt("player_free_egg", 0);
        this._profile_name = PlayerPrefs.GetString("player_profile_name", "Player");
        this.profile_avatar_id = PlayerPrefs.GetInt("player_profile_avatar_id", 0);
        this.lifetimeTournaments = PlayerPrefs.GetInt("player_lifetime_tournaments", 0);

        // GetInt returns 0 for a missing key, which reads as false.
        this.hasEnteredVegas = PlayerPrefs.GetInt("player_entered_vegas") == 0 ? false : true;
        this.hasEnteredClassic = PlayerPrefs.GetInt("player_entered_classic") == 0 ? false : true;

        // Save writes this value as a string. A negative result means no string is stored under
        // the key, so the int under the same key (default 1) is used and then deleted, and the
        // next Save writes it back as a string.
        decimal rank_goal_local = decimal.Parse(PlayerPrefs.GetString("player_rank_goal", "-1"));
        if (rank_goal_local < 0) {
            decimal rank_goal_value = decimal.Parse(PlayerPrefs.GetInt("player_rank_goal", 1).ToString());
            PlayerPrefs.DeleteKey("player_rank_goal");
            this.rank_goal = rank_goal_value;
        } else {
            this.rank_goal = rank_goal_local;
        }

        // Called with no argument, each parser reads its own PlayerPrefs key.
        this.ParseHighScores();
        this.ParseGameTimes();
        this.ParseClassicOneCard();
        this.ParseClassicThreeCard();
        this.ParseDuelsResults(
            "player_duels_final_results", duelsFinalResults, 5, -1);
        this.ParseDuelsResults(
            "player_duels_scores", playerScores, 5, -1);
        this.ParseDuelsResults(
            "player_duels_times", playerTimes, 5, -1);
        this.ParseDuelsResults(
            "opponent_duels_scores", opponentScores, 5, -1);
        this.ParseDuelsResults(
            "opponent_duels_times", opponentTimes, 5, -1);
        this.ParseOpponentNames();
        this.duelsWins = PlayerPrefs.GetInt("duels_wins", 0);
        this.duelsLosses = PlayerPrefs.GetInt("duels_losses", 0);
        this.freeCards = PlayerPrefs.GetInt("player_free_cards", Economy.initialFreeCards);

        // Load stored duels results here
        // This will be sent the next time we connect to the BE
        ParseDuelsPendingData("duels_pending_results", duelsPendingResults);
        ParseDuelsPendingData("duels_player_pending_end", playerPendingEnd);
        ParseDuelsPendingData("duels_player_pending_scores", playerPendingScores);
        ParseDuelsPendingData("duels_player_pending_time", playerPendingTimes);
        ParseDuelsPendingData("duels_opponent_pending_scores", opponentPendingScores);
        ParseDuelsPendingData("duels_opponent_pending_time", opponentPendingTimes);
        // Name and avatar lists are string lists, so the decimal list is null and the flag is
        // false.
        ParseDuelsPendingData(
            "duels_opponent_pending_names", null, opponentPendingNames, false);
        ParseDuelsPendingData(
            "duels_opponent_pending_avatars", null, opponentPendingAvatars, false);
        ParseDuelsPendingData("duels_pending_bets", duelsPendingBets);

        // Runs last and only replaces the initial UnixTimeZero when a stored value parses.
        LoadLastMoreGamesFromLocal ();
    }

    /// <summary>
    /// Writes every persisted field under the keys LoadFromLocal reads, then flushes them with
    /// PlayerPrefs.Save.
    /// </summary>
    public void Save() {
        PlayerPrefs.SetInt("player_coins", this.coins);
        PlayerPrefs.SetInt("player_keys", this.keys);
        PlayerPrefs.SetString("player_powerups", Json.Serialize(this.powerups));
        PlayerPrefs.SetString("player_scrapbooks", Json.Serialize(this.Scrapbooks));
        PlayerPrefs.SetString("player_eggs", Json.Serialize(this.Eggs));
        PlayerPrefs.SetInt("player_free_egg", this.freeEgg);
        PlayerPrefs.SetString("player_profile_name", this.profile_name);
        PlayerPrefs.SetInt("player_profile_avatar_id", this.profile_avatar_id);
        PlayerPrefs.SetInt("player_lifetime_tournaments", this.lifetimeTournaments);

        PlayerPrefs.SetInt("player_entered_vegas", (this.hasEnteredVegas == false) ? 0 : 1);
        PlayerPrefs.SetInt("player_entered_classic", (this.hasEnteredClassic == false) ? 0 : 1);

        PlayerPrefs.SetString("player_rank_goal", this.rank_goal.ToString());

        this.SaveHighScores();

        PlayerPrefs.SetString("player_high_score_game_times", Json.Serialize(this.gameTimes));
        PlayerPrefs.SetInt("player_free_cards", this.freeCards);

        // Save duels results
        PlayerPrefs.SetString("player_duels_final_results", Json.Serialize(this.duelsFinalResults));
        PlayerPrefs.SetString("player_duels_scores", Json.Serialize(this.playerScores));
        PlayerPrefs.SetString("player_duels_times", Json.Serialize(this.playerTimes));
        PlayerPrefs.SetString("opponent_duels_scores", Json.Serialize(this.opponentScores));
        PlayerPrefs.SetString("opponent_duels_times", Json.Serialize(this.opponentTimes));
        PlayerPrefs.SetString("opponent_duels_names", Json.Serialize(this.opponentNames));
        PlayerPrefs.SetInt("duels_wins", this.duelsWins);
        PlayerPrefs.SetInt("duels_losses", this.duelsLosses);

        // Save pending duels results
        PlayerPrefs.SetString("duels_pending_results", Json.Serialize(duelsPendingResults));
        PlayerPrefs.SetString("duels_player_pending_end", Json.Serialize(playerPendingEnd));
        PlayerPrefs.SetString("duels_player_pending_scores", Json.Serialize(playerPendingScores));
        PlayerPrefs.SetString("duels_player_pending_time", Json.Serialize(playerPendingTimes));
        PlayerPrefs.SetString("duels_opponent_pending_scores", Json.Serialize(opponentPendingScores));
        PlayerPrefs.SetString("duels_opponent_pending_time", Json.Serialize(opponentPendingTimes));
        PlayerPrefs.SetString("duels_opponent_pending_names", Json.Serialize(opponentPendingNames));
        PlayerPrefs.SetString("duels_opponent_pending_avatars", Json.Serialize(opponentPendingAvatars));
        PlayerPrefs.SetString("duels_pending_bets", Json.Serialize(duelsPendingBets));

        PlayerPrefs.SetString(three_card_score_key, Json.Serialize(classicTimesThreeCards));
        PlayerPrefs.SetString(one_card_score_key, Json.Serialize(classicTimesOneCard));

        SaveLastMoreGamesToLocal ();

        PlayerPrefs.Save();
    }

    /// <summary>
    /// The setter saves only when the name actually changes, and that save also writes all other
    /// current fields.
    /// </summary>
    public string profile_name {
        get { return this._profile_name; }
        set {
            bool isChanged = this._profile_name != value;
            this._profile_name = value;
            if (isChanged) {
                this.Save();
            }
        }
    }

    public int LifetimeTournaments {
        get { return this.lifetimeTournaments; }
        set { this.lifetimeTournaments = value; }
    }

    public bool HasEnteredVegas {
        get { return this.hasEnteredVegas; }
        set { this.hasEnteredVegas = value;  }
    }

    public bool HasEnteredClassic{
        get{return hasEnteredClassic;}
        set{hasEnteredClassic = value;}
    }

    /// <summary>
    /// Read-once: returns true on the first read after construction and false after that.
    /// </summary>
    public bool NewSession {
        get {
            bool newSession = this.newSession;
            this.newSession = false;
            return newSession;
        }
    }

    /// <summary>
    /// True only for objects built through CreateNew, since LoadFromLocal never sets it.
    /// </summary>
    public bool isFirstSession { get { return this.firstSession; } }




    // LAST MORE GAMES
    private void SetLastMoreGamesFromDiff(IDictionary diff)
    {
        EditorLog (">> SETTING LAST MORE GAMES FROM DIFF...");
        if (last_more_games_bonus == JsonDictionary.UnixTimeZero) {

            if (diff.Contains (last_more_games_key)) {
                EditorLog (diff [last_more_games_key].ToString());
                if (!diff [last_more_games_key].ToString ().TryParseDate (out last_more_games_bonus))
                    last_more_games_bonus = System.DateTime.UtcNow.AddSeconds (-86400);
            } else {
                EditorLog ("...NOPE...");
                last_more_games_bonus = System.DateTime.UtcNow.AddSeconds (-86400);
            }
        }
        EditorLog ("<< "+last_more_games_bonus.ToString());
    }
    private void SaveLastMoreGamesToLocal()
    {
        // Uses the sortable "s" format so the value can be parsed back in
        // LoadLastMoreGamesFromLocal.
        PlayerPrefs.SetString (last_more_games_key, last_more_games_bonus.ToString ("s"));
    }
    private void LoadLastMoreGamesFromLocal()
    {
        System.DateTime stored;
        // Needs both a stored key and a successful parse; otherwise the current value stays.
        if (PlayerPrefs.HasKey (last_more_games_key) && PlayerPrefs.GetString (last_more_games_key).TryParseDate (out stored)) {
            last_more_games_bonus = stored;
        }
    }

    /// <summary>
    /// Logs at warning level in every build; only the editor adds the prefix.
    /// </summary>
    private static void EditorLog(string s) {
        if (Application.isEditor) {
            Debug.LogWarning ("(Editor-only error): " + s);
        } else {
            Debug.LogWarning (s);
        }
    }	

    /// <summary>
    /// Stores the unset marker in PlayerPrefs at once without calling PlayerPrefs.Save, so the next
    /// diff sets the time again.
    /// </summary>
    public void ResetLastMoreGames(){
        last_more_games_bonus = JsonDictionary.UnixTimeZero;
        SaveLastMoreGamesToLocal ();
    }
}
