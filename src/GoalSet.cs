/*
 * GoalInfo holds both a goal's fixed definition (type, item, tier, weight, level, conditions,
 * reward options, target range) and the state of the goal while it is active. That state is the
 * rolled target, progress, reward, parameter values and completed flag. setUp rolls the state from
 * the definition. getSerializableObject and parseSerializableObject turn that state into a
 * MiniJSON-ready dictionary and back, with decimals kept as strings. GoalSet subclasses implement
 * LoadDefinition by building GoalInfo objects and passing them to AddGoal, which registers each
 * one with DailyGoalsManager.Instance by tier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoalInfo {
    public const string goal_id_key = "goal_id";
    public const string goal_goalvalue_key = "goal_goalvalue";
    public const string goal_reward_key = "goal_reward";
    public const string goal_currvalue_key = "goal_currvalue";
    public const string goal_parameters_key = "goal_parameters";
    public const string goal_completed_key = "goal_completed";

    private GoalType _type;
    private int _item;
    private int _tier;
    private int _weight;
    private string range;
    public int[] rewards;
    private GoalUIType _uiType;
    private bool _firstGoal;
    private int _levelReq;
    private string[] _conditions;

    private String _description;
    private String _defaultDescription;

    private Dictionary<string, object> _parameters;
    private List<string> _parameterKeys;

    private decimal _goalValue;
    private decimal _currentValue;
    private decimal _currentReward;

    public GoalInfo (string id, GoalType type, int tier, int weight, int item = 0, int reward = 0, int[] rewards=null, string range = "1", int levelReq = 1, bool firstGoal = false, GoalUIType uiType = GoalUIType.Text, string[] parameters = null, string[] conditions = null, string defaultDescription = "", bool forceTest = false)
    {
        identifier = id;
        _type = type;
        _item = item;
        _tier = tier;
        _weight = weight;
        // With no rewards array, the single reward becomes the only option; the default reward of
        // 0 gives {0}.
        if (rewards != null && rewards.Length > 0) {
            this.rewards = rewards;
        } else {
            this.rewards = new int[]{reward};
        }

        this.range = range;
        _levelReq = levelReq;
        _firstGoal = firstGoal;
        _uiType = uiType;
        _defaultDescription = defaultDescription;
        _conditions = conditions;

        // A non-empty parameters array always creates the dictionary, even if every name is
        // skipped. A null array leaves parameters null, which compareParameters treats as matching
        // any event.
        if (parameters != null && parameters.Length > 0) {
            _parameters = new Dictionary<string,object>();
            _parameterKeys = new List<string>();
            for (int p = 0; p < parameters.Length; p++) {
                if (parameters [p] != null && parameters [p].Length > 0) {
                    // Names start with null values until setUpTasks fills them from the helper. A
                    // repeated name makes Dictionary.Add throw ArgumentException.
                    _parameters.Add (parameters [p], null);
                    _parameterKeys.Add (parameters [p]);
                }
            }
        }	
        this.forceTest = forceTest;
    }

    public string identifier { get; set; }

    public bool isAvailable { get; set; }

    public bool completed { get; set; }

    public int weight { get { return _weight; } }

    public string description {
        get {
            return _description;  
        }
        set {
            _description = value;
        }
    }

    public GoalType type { get { return _type; } }

    public int item { get { return _item; } }

    public int tier { get { return _tier; } }

    public int levelReq { get { return _levelReq; } }

    public bool firstGoal { get { return _firstGoal; } }

    public GoalUIType uiType { get { return _uiType; } }

    public string defaultDescription { get { return _defaultDescription; } }

    public string[] conditions { get { return _conditions; } }

    public Dictionary<string, object> parameters { get { return _parameters; } }

    public decimal currentReward { get { return _currentReward; } }

    public decimal currentGoalValue { get { return _goalValue; } }

    public decimal currentValue { 
        get { return _currentValue; } 
        set { _currentValue = value; }
    }

    public List<string> ParameterKeys { get { return _parameterKeys; } }

    public bool forceTest { get; set; }
    

    public void setUp ()
    {
        //range value setup
        if (range.IndexOf ('-') > 0) {
            string[] rangeS = range.Split (new char[]{ '-' }, 2);
            if (rangeS.Length == 2) {
                // Uses the int overload of Random.Range, whose upper bound is exclusive, hence the
                // + 1. Example: "3-5" gives 3, 4 or 5.
                _goalValue = UnityEngine.Random.Range (int.Parse (rangeS [0]), int.Parse (rangeS [1]) + 1);
            }
        } else if (range.IndexOf (',') > 0) {
            string[] rangeS = range.Split (new char[]{ ',' });
            if (rangeS.Length > 0) {
                int index = UnityEngine.Random.Range (0, rangeS.Length);
                // Picks one listed value with equal chance. Example: "10,20,30" gives index 0, 1
                // or 2, so 10, 20 or 30.
                _goalValue = decimal.Parse (rangeS [index]);
            }
        } else {
            // A single value such as "7" is the fixed target.
            _goalValue = decimal.Parse (range);
        }
        _currentValue = 0;
        completed = false;
        // Each reward option has equal chance, whatever its value.
        _currentReward = rewards [UnityEngine.Random.Range (0, rewards.Length)];
    }

    public Dictionary <string, object> getSerializableObject ()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object> ();
        dictionary.Add (goal_id_key, identifier);
        // Decimals are written as strings and read back with decimal.Parse in
        // parseSerializableObject.
        dictionary.Add (goal_goalvalue_key, _goalValue.ToString ());
        dictionary.Add (goal_currvalue_key, _currentValue.ToString ());
        dictionary.Add (goal_reward_key, _currentReward.ToString ());
        dictionary.Add (goal_completed_key, completed);
        if (_parameters != null) {
            dictionary.Add (goal_parameters_key, _parameters);
        }
        return dictionary;
    }

    public void parseSerializableObject (Dictionary <string, object> objectGoalInfo)
    {
        // A different saved id leaves every field unchanged. A dictionary without goal_id is
        // accepted.
        if (objectGoalInfo.ContainsKey (goal_id_key) && objectGoalInfo [goal_id_key].ToString () != identifier) {
            Debug.LogError ("EV: SerializableObjectInfo does not coincide with GoalInfo Definition");
            return;
        }
        if (objectGoalInfo.ContainsKey (goal_goalvalue_key)) {
            _goalValue = decimal.Parse (objectGoalInfo [goal_goalvalue_key].ToString ());
        }
        if (objectGoalInfo.ContainsKey (goal_currvalue_key)) {
            _currentValue = decimal.Parse (objectGoalInfo [goal_currvalue_key].ToString ());
        }
        if (objectGoalInfo.ContainsKey (goal_reward_key)) {
            _currentReward = decimal.Parse (objectGoalInfo [goal_reward_key].ToString ());
        }
        if (objectGoalInfo.ContainsKey (goal_parameters_key)) {
            Dictionary<string, object> tmp = objectGoalInfo [goal_parameters_key] as Dictionary<string, object>;
            if (tmp != null) {
                // Saved parameter values replace the definition's dictionary. ParameterKeys still
                // comes from the constructor, so compareParameters checks the original names.
                _parameters = new Dictionary<string, object>();
                foreach (KeyValuePair<string, object> pair in tmp) {
                    _parameters.Add (pair.Key, pair.Value);
                }
            }
        }
        if (objectGoalInfo.ContainsKey (goal_completed_key)) {
            // MiniJSON returns JSON booleans as bool, which this cast expects.
            completed = (bool)objectGoalInfo [goal_completed_key];
        }
    }

    public override string ToString ()
    {
        return "Id:" + identifier + " type:" + type + " tier:" + tier + " item:" + item;
    }
}

public abstract class GoalSet {

    private DailyGoalsManager dgm;

    public abstract void LoadDefinition ();

    protected GoalSet() {
    }

    protected void AddGoal (GoalInfo goalInfo)
    {
        // The manager is fetched on first use, so goals can only be added once
        // DailyGoalsManager.Instance exists. Its tier lists are set up in Awake.
        if (dgm == null) {
            dgm = DailyGoalsManager.Instance;
        }
        dgm.AddGoal (goalInfo);
    }
}
