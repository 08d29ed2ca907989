/*
 * Runs the daily three-tier goal cycle. Definitions are registered per tier, one goal per tier is
 * picked and rolled, events advance and complete those goals, and the whole state is persisted as
 * one MiniJSON string in PlayerPrefs. InitDailyGoals must supply a GoalSet and a DailyGoalHelper
 * first. Loading is then attempted lazily, on that call and on every event or refresh, until the
 * helper reports the feature available. After that, the saved set is restored, or a new one is
 * rolled when the save is missing, expired or unresolvable. Every change to goal state ends in
 * SaveGoals, and a set older than goalRefreshTimer seconds is replaced on the next event or
 * refresh.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DailyGoalsManager : MonoSingletonSelfGenerating<DailyGoalsManager> {
    public const int NUM_OF_TIERS = 3;
    /// <summary>
    /// Registered definitions, one list per tier (index 0..NUM_OF_TIERS-1), filled by AddGoal while
    /// GoalSet.LoadDefinition runs.
    /// </summary>
    private List<GoalInfo>[] goalInfoList;
    /// <summary>
    /// The active goal for each tier. These are the same GoalInfo objects held in goalInfoList, not
    /// copies, so rolled values and progress live on the definitions themselves.
    /// </summary>
    private GoalInfo[] currentGoals;

    private GoalSet gameGoalSet;
    private DailyGoalHelper dailyGoalHelper;

    /// <summary>
    /// Sum of currentReward over the active goals, rebuilt whenever a set is rolled or restored.
    /// </summary>
    private decimal _totalReward = 0;
    private bool loadedGoalSet = false;
    private bool initialized = false;
    /// <summary>
    /// Persisted across rollovers. While false, a tier's firstGoal definition is picked ahead of
    /// the weighted pool.
    /// </summary>
    private bool firstSetCompleted { get; set; }

    private DateTime timeCreated;
    private bool _rewardCollected {get; set; }
    /// <summary>
    /// Set when a goal completes during an event that did not ask to show the window;
    /// RefreshDailyGoals clears it.
    /// </summary>
    private bool _pendingCompleted {get; set; }

    public static bool created;

    /// <summary>
    /// Only true inside QAHACKResetDailyGoals, where it makes goal picking cycle through eligible
    /// goals by _counter instead of rolling.
    /// </summary>
    private bool _resetGoalsHack { get; set; }
    private int _counter { get; set; }

    private const string dg_dailyGoals_data_key = "dg_dailyGoals_data";
    private const string dg_currentgoals_key = "dg_currentgoals";
    private const string dg_firstSetCompleted_key = "dg_firstsetcompleted";
    private const string dg_timecreated_key = "dg_timecreated";
    private const string dg_rewardcollected_key = "dg_rewardcollected";
    /// <summary>
    /// Lifetime of a goal set in seconds: 24 * 3600 = 86400.
    /// </summary>
    private static int goalRefreshTimer = 24 * 3600; //86400; 

    public decimal TotalReward { get { return _totalReward; } }
    public bool RewardCollected { get { return _rewardCollected; } }
    public bool PendingShowCompleted {get {return _pendingCompleted;}}

    public bool isInitialized { get { return initialized; } }

    void Awake () 
    {
        // The first instance is kept across scene loads, moved to the scene root and given its
        // empty arrays; any later instance destroys its own GameObject.
        if (!created) { 
            DontDestroyOnLoad (gameObject); 
            transform.parent=null; 
            Init (); 
        } else { 
            Destroy (gameObject); 
        }
    }

    void OnDestroy ()
    {
        // Only the kept instance ran Init; freeing the flag lets a later instance take its place.
        if (goalInfoList != null)
            created = false;
    }

    /// <summary>
    /// Inits the GoalSet and DailyGoalHelper, this function must have been called before any other function
    /// </summary>
    /// <param name="gameGoalSet">Game goal set.</param>
    /// <param name="dailyGoalHelper">Daily goal helper.</param>
    public void InitDailyGoals (GoalSet gameGoalSet, DailyGoalHelper dailyGoalHelper)
    {
        this.gameGoalSet = gameGoalSet;
        this.dailyGoalHelper = dailyGoalHelper;
        // Loading may not happen here if the helper reports the feature as unavailable; it is
        // retried on every event and refresh.
        LoadOnFeatureAvailable ();
    }

    private void Init ()
    {
        // Allocates the per-tier definition lists and the active-goal slots. Awake runs this
        // before any GoalSet can register goals.
        goalInfoList = new List<GoalInfo>[NUM_OF_TIERS];
        for (int t =0 ; t < NUM_OF_TIERS; t++) {
            goalInfoList [t] = new List<GoalInfo> ();
        }
        currentGoals = new GoalInfo[NUM_OF_TIERS];
        created = true;
    }

    private void LoadOnFeatureAvailable ()
    {
        if (dailyGoalHelper == null || gameGoalSet == null)
            return;
        
        // Runs once: after a successful load or roll, initialized stays true and later calls do
        // nothing.
        if (!initialized && dailyGoalHelper.isDailyGoalsAvailable ()) {
            LoadGoalSet ();
            LoadGoals ();
        }
    }

    private void LoadGoalSet ()
    {
        if (loadedGoalSet)
            return;

        if (dailyGoalHelper == null)
            return;
        
        if (gameGoalSet == null)
            return;

        // The subclass registers its goals here through GoalSet.AddGoal, which lands in AddGoal
        // below. loadedGoalSet stops a second run from registering duplicates.
        gameGoalSet.LoadDefinition ();
        loadedGoalSet = true;
    }

    private void setUpTasks ()
    {
        if (!loadedGoalSet)
            return;

        if (dailyGoalHelper == null)
            return;
        
        // Rolling a new set clears the reward, collected and pending flags and restarts the
        // 24-hour clock. firstSetCompleted is kept.
        _totalReward = 0;
        _rewardCollected = false;
        _pendingCompleted = false;
        timeCreated = DateTime.UtcNow;

        for (int t =0 ; t < NUM_OF_TIERS; t++) {
            // An empty tier, or one where no goal qualifies, leaves the slot null. The other tiers
            // are still rolled.
            currentGoals[t] = getRandomGoalForTier (goalInfoList [t]);
            if (currentGoals [t] == null) {
                Debug.LogError ("EV: NO DAILY GOAL WAS FOUND FOR TIER " + (t + 1) + "!!!");
                continue;
            }
            // Rolls the target value and reward, and zeroes progress on the shared definition
            // object.
            currentGoals[t].setUp ();
            if (currentGoals [t].parameters != null) {
                // Each declared parameter name gets its value from the helper at roll time.
                // compareParameters later checks event values against these.
                foreach (string s  in currentGoals[t].ParameterKeys) {
                    object newValue = dailyGoalHelper.getParameter (s);
                    currentGoals [t].parameters [s] = newValue;
                }
            }
            currentGoals [t].description = dailyGoalHelper.getTaskLocalization (ref currentGoals [t]);
            _totalReward += currentGoals [t].currentReward;
        }

        initialized = true;

        // Writes the fresh set at once, so a restart restores this roll instead of rolling again.
        SaveGoals ();
    }

    private void SaveGoals ()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object> ();
        Dictionary<string, object>[] currentGoalsdictionary = new Dictionary<string, object>[NUM_OF_TIERS];

        for (int t =0 ; t < NUM_OF_TIERS; t++) {
            // Each tier is stored as GoalInfo's own dictionary. The array ends up as a JSON list
            // that LoadGoals reads back by tier index.
            currentGoalsdictionary [t] = currentGoals [t] != null ? currentGoals [t].getSerializableObject () : null;
        }

        dictionary.Add (dg_currentgoals_key, currentGoalsdictionary);
        dictionary.Add (dg_firstSetCompleted_key, firstSetCompleted);
        // Stored as text and read back with TryParseDate in LoadGoals.
        dictionary.Add (dg_timecreated_key, timeCreated.ToString ("s"));
        dictionary.Add (dg_rewardcollected_key, _rewardCollected);

        string serializedGoals = MiniJSON.Json.Serialize (dictionary);

        PlayerPrefs.SetString (dg_dailyGoals_data_key, serializedGoals);
        PlayerPrefs.Save ();
    }

    private void LoadGoals ()
    {
        if (!loadedGoalSet)
            return;

        string serializedGoals = PlayerPrefs.GetString (dg_dailyGoals_data_key, string.Empty);

        // No saved data: this is the first run, so a new set is rolled.
        if (serializedGoals == string.Empty) {
            setUpTasks ();
            return;
        }

        Dictionary<string, object> dictionary = MiniJSON.Json.Deserialize (serializedGoals) as Dictionary<string, object>;
        List<object> goalsobject = null;
        if (dictionary.ContainsKey (dg_timecreated_key)) {
            // If the key is absent or its text does not parse, timeCreated stays at DateTime.MinValue.
            // RefreshTasks then sees an age far beyond 86400 seconds and rolls a new set.
            string storedTime = dictionary [dg_timecreated_key].ToString ();
            DateTime parsedTime;
            if (storedTime.TryParseDate (out parsedTime)) {
                timeCreated = parsedTime;
            }
        }
        if (dictionary.ContainsKey (dg_currentgoals_key)) {
            goalsobject = dictionary [dg_currentgoals_key] as List<object>;
        }
        if (dictionary.ContainsKey (dg_firstSetCompleted_key)) {
            firstSetCompleted = (bool)dictionary [dg_firstSetCompleted_key];
        }
        if (dictionary.ContainsKey (dg_rewardcollected_key)) {
            _rewardCollected = (bool)dictionary [dg_rewardcollected_key];
        }

        // This must come after timeCreated is read. An expired save is discarded and rolled fresh,
        // while firstSetCompleted read above survives.
        if (RefreshTasks ()) {
            setUpTasks ();
            return;
        }

        if (goalsobject == null) {
            setUpTasks ();
            return;
        }

        _totalReward = 0;
        for (int t =0 ; t < NUM_OF_TIERS; t++) {
            if (goalsobject [t] == null) {
                setUpTasks ();
                return;
            }
            Dictionary<string, object> goalDictionary = goalsobject [t] as Dictionary<string, object>;
            if (goalDictionary.ContainsKey ("goal_id")) {
                string id = goalDictionary ["goal_id"].ToString ();
                // The saved id is looked up across all tiers. The definition found then takes the
                // saved target, progress, reward, parameters and completed flag.
                GoalInfo goalDefinition = getGoalInfoDefinition (id);
                if (goalDefinition != null) {
                    goalDefinition.parseSerializableObject (goalDictionary);
                    currentGoals [t] = goalDefinition;
                    currentGoals [t].description = dailyGoalHelper.getTaskLocalization (ref currentGoals [t]);
                    _totalReward += currentGoals [t].currentReward;
                }
            }
            // An unknown id or a missing goal_id leaves the slot null. The whole set is then
            // rolled again instead of keeping a partial set.
            if (currentGoals [t] == null) {
                setUpTasks ();
                return;
            }
        }

        initialized = true;
    }

    private bool RefreshTasks ()
    {
        TimeSpan ts = DateTime.UtcNow - timeCreated;
        // Example: created at 10:00:00 UTC, checked the next day at 10:00:01 UTC gives 86401
        // seconds, which is more than 86400, so the set refreshes. Exactly 86400 seconds does not
        // refresh.
        if (ts.TotalSeconds > goalRefreshTimer) {
            return true;
        }

        return false;
    }

    public static void ProcessPurchase (ref PurchaseModel currentPurchase, bool showOnCompleted=false)
    {
        if (MonoSingletonSelfGenerating<DailyGoalsManager>._Instance == null)
            return;

        DailyGoalsManager instance = MonoSingletonSelfGenerating<DailyGoalsManager>.Instance;

        // Purchases are always sent with item 0. In sEvent they reach Purchase goals whose item is
        // 0, and the sale price is compared with the goal value.
        decimal amount = (decimal)currentPurchase.SalePrice;
        instance.sEvent (GoalType.Purchase, 0, amount, null, showOnCompleted, null);
    }

    public static void sendEvent (GoalType type, int item = 0, decimal amount = 0, string actionName = null, bool showOnCompleted=false, Dictionary<string, object> parameters = null)
    {
        if (MonoSingletonSelfGenerating<DailyGoalsManager>._Instance == null)
            return;
        
        MonoSingletonSelfGenerating<DailyGoalsManager>.Instance.sEvent (type, item, amount, actionName, showOnCompleted, parameters);
    }

    public void sEvent (GoalType type, int item = 0, decimal amount = 0, string actionName = null, bool showOnCompleted=false, Dictionary<string, object> parameters = null)
    {
        // Each event can trigger the first load. Until that succeeds, events are dropped and not
        // queued.
        LoadOnFeatureAvailable ();
        if (!initialized) {
            return;
        }

        // An expired set is replaced before the event is applied, so the event counts toward the
        // new goals.
        if (RefreshTasks ()) {
            setUpTasks();
        }

        for (int t =0 ; t < NUM_OF_TIERS; t++) {
            GoalInfo task = currentGoals [t];
            if (task == null)
                continue;
            if (task.type != type)
                continue;
            if (task.completed)
                continue;

            switch (type){
            case GoalType.Action:
                // The error is only logged. Matching still runs, and a null or empty name simply
                // matches no identifier.
                if (actionName == null || actionName.Length == 0) {
                    Debug.LogError ("EV DailyGoalsManager Invalid action name, it has to be named as the goal identifier");
                } 
                if (task.identifier == actionName) { 
                    if (compareParameters (ref task, parameters)) {
                        task.completed = true;
                    }
                }
                break;
            case GoalType.Collect:
            case GoalType.Play:
            case GoalType.Use:
                if (item == 0) {
                    Debug.LogError ("EV item definition needed");
                }
                if (item == task.item) {
                    if (compareParameters (ref task, parameters)) {
                        // Collect, Play and Use accumulate. Example: target 5 and events with
                        // amounts 2, 2, 2 give progress 2, 4, 6, and the goal completes on the
                        // third event.
                        task.currentValue += amount;
                        if (task.currentValue >= task.currentGoalValue) {
                            task.completed = true;
                        }
                    }
                } 
                break;
            case GoalType.Get:
                if (item == 0) {
                    Debug.LogError ("EV item definition needed");
                }
                if (item == task.item) {
                    // Get does not accumulate: one event's amount must reach the target by itself.
                    // Currentvalue is left untouched.
                    if (amount >= task.currentGoalValue) {
                        if (compareParameters (ref task, parameters)) {
                            task.completed = true;
                        }
                    }
                }
                break;
            case GoalType.Purchase:
                // A Purchase goal with item 0 accepts a purchase of any item. As with Get, one
                // amount must reach the target.
                if (item == task.item || task.item == 0) {
                    if (amount >= task.currentGoalValue) {
                        if (compareParameters (ref task, parameters)) {
                            task.completed = true;
                        }
                    }
                }
                break;
            }
                
            // This only sees goals that were not complete before this event, so each goal signals
            // once. The pending flag is read by the UI through PendingShowCompleted.
            if (task.completed) {
                if (showOnCompleted) {
                    dailyGoalHelper.showDailyGoalWindow ();
                } else {
                    _pendingCompleted = true;                    
                }
            }

        }

        // Saves after every event, even one that matched nothing.
        SaveGoals ();
    }

    public void DispatchAction (string goalId) {
        if (dailyGoalHelper == null)
            return;
        
        dailyGoalHelper.dispatchAction (goalId);
    }

    private bool compareParameters (ref GoalInfo goal, Dictionary<string, object> eventParameters)
    {
        // A goal without declared parameters matches any event. A goal with parameters needs every
        // one present in the event and accepted by the helper.
        if (goal.parameters == null) {
            return true; //no parameters differenciated sucess
        } else {
            if (goal.parameters.Count>0 && eventParameters == null) {
                return false; //parameters needed
            }
        }

        foreach (string key in goal.ParameterKeys) {
            if (eventParameters.ContainsKey (key)) {
                object gvalue = goal.parameters [key];
                object evalue = eventParameters [key];
                //overriden compare because enums and stuff can go crazy
                bool comparison = dailyGoalHelper.compareParameter (key, ref gvalue, evalue);
                // The helper gets the stored value by ref and may replace it, for example with a
                // converted form. Writing it back keeps that form for later comparisons and saves.
                goal.parameters [key] = gvalue; //original unboxed value to pass by reference
                if (!comparison) {
                    return false;
                }
            } else {
                return false;
            }
        }

        return true;
    }

    //get random goal preferring the firstset
    private GoalInfo getRandomGoalForTier (List<GoalInfo> tierList)
    {
        // A null or empty tier yields null, which setUpTasks logs and leaves as a null slot.
        if (tierList == null || tierList.Count == 0) {
            return null;
        }

        List<GoalInfo> goalInfoList = null;
        if (_resetGoalsHack) {
            goalInfoList = new List<GoalInfo>();            
        }

        RandomSet rs = new RandomSet ();
        for (int g =0 ; g < tierList.Count; g++) {
            GoalInfo goalInfo = tierList [g];
            bool conditions = dailyGoalHelper.availableConditions (goalInfo.identifier, goalInfo.conditions);
            bool levelReq = App.Player.level >= goalInfo.levelReq;

            // isAvailable is written on each definition visited, but only up to an early return
            // below.
            goalInfo.isAvailable = levelReq && conditions;

            //HACK to make sure 1st set always shows up on first launch
            // firstsetCompleted might be set up before isAvailable is checked all levelReq's
            if (!firstSetCompleted && goalInfo.firstGoal) {
                return goalInfo;
            }
            // company device test for 1st set requirements,
            // when force test is active it will remove the other ones so is easier to check
            if (goalInfo.forceTest && AllowedDevices.CompanyDevice()) {
                 return goalInfo;
            }

            // RandomSet is given the definition's index in tierList, so the index it rolls is used
            // directly on tierList.
            if (goalInfo.isAvailable && !goalInfo.firstGoal) {
                rs.add (g, goalInfo.weight);

                if (_resetGoalsHack) {
                    goalInfoList.Add(goalInfo);
                }
             }
        }
        if (_resetGoalsHack) {
            // Cycles through the eligible goals. Example: with 3 eligible goals and _counter 4,
            // index 4 % 3 = 1 is picked.
            if (goalInfoList.Count == 0) {
                return null;
            }
            return goalInfoList[_counter % goalInfoList.Count];
        } else {
            int index = rs.roll (false);
            return index < 0 ? null : tierList [index];
        }
    }

    public GoalInfo getCurrentGoalInfo (int tierIndex)
    {
        if (tierIndex >= NUM_OF_TIERS)
            return null;

        //HACK: added this to fix first ascension issue without the need of
        //              showing the daily goals before the upgrades
        //              we had to delay this a little while to avoid the need of killing the dailygoal instance
        //              when a player survives the ascension
        if (currentGoals [tierIndex] == null) {
            // When a slot is empty, all three tiers are rolled again. This also replaces progress
            // in the other tiers.
            setUpTasks ();
        }

        // The helper may adjust or replace the goal through ref on every read before it is
        // returned.
        dailyGoalHelper.UpdateGoal (ref currentGoals [tierIndex]);
        return currentGoals [tierIndex];
    }

    private GoalInfo getGoalInfoDefinition (string id)
    {
        for (int t =0 ; t < NUM_OF_TIERS; t++) {
            List<GoalInfo> tierlist = goalInfoList [t];
            foreach (GoalInfo goalInfo in tierlist) {
                if (goalInfo.identifier == id) {
                    return goalInfo;
                }
            }
        }
        return null;
    }
    
    public TimeSpan remainTime ()
    {
        // Example: created at 08:00 UTC and asked at 20:00 UTC gives 12 hours left. Once past
        // expiry the TimeSpan is negative until the next refresh.
        DateTime refreshTime = timeCreated.AddSeconds (goalRefreshTimer);
        return refreshTime - DateTime.UtcNow;
    }

    public void collectReward ()
    {
        // Pays only when all three tiers are complete and the set's reward was not collected yet.
        // completedGoals returns 0 whenever any slot is null.
        if (completedGoals != NUM_OF_TIERS)
            return;
        if (_rewardCollected)
            return;

        // Collecting a set whose tier-1 goal was a firstGoal marks the first set as done, so later
        // rolls use the weighted pool.
        if (currentGoals [0].firstGoal) {
            firstSetCompleted = true;
        }

        dailyGoalHelper.collectReward (_totalReward);
        _rewardCollected = true;

        SaveGoals ();
    }

    public int completedGoals {
        get {
            int completed = 0;
            for (int t =0 ; t < NUM_OF_TIERS; t++) {
                // One null slot makes the count 0 even if other tiers are done. Example: done,
                // null, done gives 0, not 2.
                if (currentGoals [t] == null)
                    return 0;
                if (currentGoals [t].completed) {
                    completed++;
                }
            }
            return completed;
        }
    }

    /// <summary>
    /// This is used to register goal definition sets
    /// </summary>
    /// <param name="goal">Goal.</param>
    public void AddGoal (GoalInfo goal)
    {
        // Example: tier 1 goes to index 0 and tier 3 to index 2. Tier 0 or tier 4 is dropped
        // silently.
        int tier = goal.tier - 1; //goal tiers goes from 1 to total tiers, goal tier index goes from 0 => totalTiers-1
        if (tier < 0 || tier >= NUM_OF_TIERS) {
            return;
        }
        goalInfoList [tier].Add (goal);
    }
    	
    /// <summary>
    /// When the Daily Goals Window is opened this function should be called to mantain coherence of the daily goals also in the UI
    /// </summary>
    public void RefreshDailyGoals ()
    {
        LoadOnFeatureAvailable ();
        if (RefreshTasks ()) {
            setUpTasks ();
        }
        // Opening the window counts as showing any completion that was held back by sEvent.
        _pendingCompleted = false;
    }

    /// these are QAHACK functions, They are not the best implementations but the fastest to implement
    /// ==========================================================================================>>>>

    public void QAHACKResetDailyGoals () {
        // The flag is on only during this roll. _counter then advances, so the next call picks the
        // next eligible goal in each tier.
        _resetGoalsHack = true;
        LoadOnFeatureAvailable ();
        setUpTasks ();
        _counter++;
        _resetGoalsHack = false;
    }
    public void QAHACKResetRandomDailyGoals () {
        _resetGoalsHack = false;
        LoadOnFeatureAvailable ();
        setUpTasks ();
    }

    public void QAHACKCompleteAllGoals () {
        for (int t =0 ; t < NUM_OF_TIERS; t++) {
            if (currentGoals[t] != null) {
                // Nothing is saved here. These flags reach PlayerPrefs on the next SaveGoals, such
                // as after the next event.
                currentGoals [t].completed = true;
            }
        }    
    }
}
