using UnityEngine;
using System.Collections.Generic;

/**
* FeatureLocker handles unlocking and locking game features with it's set criteria.
* This includes unlocking coupons by player level etc. Thanks to this the developer
* no longer needs to code unlocking behaviour inside specific features.
*/
public class FeatureLocker : MonoBehaviour {
    static private FeatureLocker mInstance;
	static public FeatureLocker Instance
	{
		get
		{
			if (mInstance == null)
			{
                mInstance = FindObjectOfType(typeof(FeatureLocker)) as FeatureLocker;
				
				if (mInstance == null && Application.isEditor)
				{
					Debug.LogWarning("[FEATURE LOCKER] FeatureLocker object is not in the scene and something is trying to access it. If this message shows up before playing the game then it is most likely caused by a FeatureCreeper in the scene looking for the FeatureLocker");
				}
			}
			return mInstance;
		}
	}


    public delegate void CheckFeatures(bool init);
    public delegate void LaunchFeatures(string name);

    public static event CheckFeatures CheckFeatureCreepers;
    public static event LaunchFeatures LaunchFeatureCreepers;

    public bool continuousTimeLine = false;  // If TRUE, the Timeline will always contain at least 3 locked features, by increasing the player level by 10 until then. This needs a milestonePrefab.

    public GameObject milestonePrefab; // This is the gift icon prefab, place in somewhere in your assets folders, which represents a set player level

    public GameObject featurePopUpPrefab; // use the prefab found in weldeVio/Export/PFAB/proper/popups  to begin with

    private Transform rootNode;

    

    private int playerLevel;

	// this will notify features that they Are to be launched
    private bool justLaunchedFeature;

    private bool wasPurchaserBefore;


    /// <summary>
    /// Features that are unlocked by reaching a certain level OR purchasing something from the S*ore
    /// is in this list. See ScrambledLettersCreeper or CouponsCreeper for example use of how Features are unlocked or not.
    /// </summary>
    public List<LockedFeature> featureList = new List<LockedFeature>();

    public string milestoneSpriteName = "gift2";

    public int milestoneLevelGap = 10;

    private decimal milestoneReward = 2000;

    private bool gameHasTimeline = false;

    private FeatureTimeLine _featureTimeLine;

    static public string featureToLaunch = string.Empty;

    //list of feature to Launch creepers, in case of One More FLip or Additional Flip
    private List<FeatureCreeper> registeredLaunchCreeps = new List<FeatureCreeper>();

    public List<FeatureCreeper> RegisteredLaunchCreeps
    {
        get { return registeredLaunchCreeps; }
        set { registeredLaunchCreeps = value; }
    }

    
    void Awake() {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelUp");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnPurchaseCompleted");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnNoAdsPurchaseCompleted");
        if (App.Storage != null)
            playerLevel = App.Player.level;
    }

    // Use this for initialization
    void Start() {
        rootNode = AbstractWindowsManager.Instance.transform;
        if (App.Player != null)
            playerLevel = App.Player.level;

        wasPurchaserBefore = PlayerIsPurchaser;
    }

    /// <summary>
    /// Executed after the Storage service is initiated. Handle setup logic here, application is not yet the window is not yet visible
    /// </summary>
    void OnDataReady() {
        playerLevel = App.Player.level;

        if (CheckFeatureCreepers != null) {
			CheckFeatureCreepers(true);
		}
        //checks if the player just launched a feature card
        if (LaunchFeatureCreepers != null) {
            LaunchFeatureCreepers(featureToLaunch);
        }
    }

    void OnLevelUp() {
        playerLevel = App.Player.level;
        if (CheckFeatureCreepers != null) {
            CheckFeatureCreepers(false);
        }
        CheckForPopUps();
        if (featureTimeLine != null){
            featureTimeLine.SetUpTimeLine();
        }
    }

    void OnPurchaseCompleted() {

        if (CheckFeatureCreepers != null) {
            CheckFeatureCreepers(false);
        }
        if (!wasPurchaserBefore){
            CheckForPopUps(true);
            wasPurchaserBefore = true;
        }
    }

    void OnNoAdsPurchaseCompleted() {
        OnPurchaseCompleted();
    }

    public bool HasFeature(string feature) {
        bool isOk = false;
        foreach (LockedFeature f in featureList) {
            if (f.featureName == feature) {
                isOk = true;
            }
        }
        return isOk;
    }

    // get feature from name.
    public LockedFeature GetFeatureFromName(string featureName) {

        LockedFeature f = null;

        for (int i=0;i<featureList.Count;i++) {
            if (featureList[i].featureName == featureName) {
                f = featureList[i];
                break;
            }
        }
        return f;
    }


    /// <summary>
    /// if a feature happens to have a pop up and was unlocked this method will show it. It is called when the player levels up.
    /// But if noPopUp was set to true then there is no pop up. 
    /// </summary>
    private void CheckForPopUps(bool onPurchase=false) {
        if (onPurchase) {
            //loop through all featueres to find those that required a purchase and
            // the player is the player level requirement.
            foreach (LockedFeature f in featureList) {
                int level = App.Player.level;
                if (f.purchaseRequired && f.displaysPopUp && level >= f.unlockLevel) {
                    showFeaturePopup(f);
                }
            }
            return;
        }
        int highestFeatureLevel = 0;
        for(int i = 0; i < featureList.Count; i++){
            LockedFeature lf = featureList[i];
            //check for no pop up and unlock level
            if (lf.unlockLevel == playerLevel && lf.displaysPopUp) {
                //if a purchase is required  then check that the player is purchaser
                if (!lf.purchaseRequired || PlayerIsPurchaser) {
                    showFeaturePopup(lf);
                }
            }
            if (lf.displaysPopUp && lf.unlockLevel > highestFeatureLevel){
                highestFeatureLevel = lf.unlockLevel;
            }
        }
        //continous logic
        if (featureTimeLine != null && continuousTimeLine && playerLevel > highestFeatureLevel && playerLevel == LevelThresholdFromLevel(playerLevel)-milestoneLevelGap) {
            
            GameObject milestonePop = NGUITools.AddChild(rootNode.gameObject, milestonePrefab);
            NGUITools.SetActive(milestonePop, false);
            milestonePop.transform.localPosition = new Vector3(0, 0, -600f);
            AbstractWindowsManager.Instance.AddToQueue(milestonePop, WindowsManager.WindowAttributes.DefaultPriorityIndex + 2);

        }
    }

    void Update() {
        
        if (Application.isEditor && Input.GetKeyUp(KeyCode.Period)) {
            Debug.LogError("........................");
            showFeaturePopup(GetFeatureFromName("CLUBS"));
        }
    }

    // instaniate feature pop up
    private void showFeaturePopup(LockedFeature LF) {
        GameObject go = NGUITools.AddChild(rootNode.gameObject, featurePopUpPrefab);
        NGUITools.SetActive(go, false);
        go.transform.localPosition = new Vector3(0, 0, -600f);
        go.transform.localScale = new Vector3(
            featurePopUpPrefab.transform.localScale.x,
            featurePopUpPrefab.transform.localScale.y,
            featurePopUpPrefab.transform.localScale.z
            );
        FeaturePopUp fp = go.GetComponent<FeaturePopUp>();
        fp.SetUp(LF.featureName,LF.GetLocalizedFeatureName, LF.spriteName,LF.spriteAtlas,LF.launchOptions,LF.GetLocalizedInfoFromKey);

        if (!LF.launchOptions){
            AbstractWindowsManager.Instance.AddToQueue(go, WindowsManager.WindowAttributes.DefaultPriorityIndex + 23);
        }else{
            AbstractWindowsManager.Instance.AddToQueue(go, WindowsManager.WindowAttributes.DefaultPriorityIndex + 24);
        }
    }

	public bool JustLaunchedFeature
	{
		get { return justLaunchedFeature; }
	}

	public void LaunchingFeature(string launchName)
    {
        featureToLaunch = launchName;
		justLaunchedFeature = true;

        if (registeredLaunchCreeps.Count > 0)
        {
            FeatureCreeper launchCreeper = FindLaunchFeature(launchName);
            if (launchCreeper != null)
            {
                launchCreeper.LaunchFeature(launchName);
            }
            else
            {
                Debug.LogError("launchCreeper is null");
            }
            
        }
        else
        {
            Debug.LogError("no launching creepers found for "+launchName);
        }
    }

    private FeatureCreeper FindLaunchFeature(string launchName){
        FeatureCreeper tmpFC = null;
        if (registeredLaunchCreeps.Count > 0) {
            for (int i = 0; i < registeredLaunchCreeps.Count; i++) {
                if (registeredLaunchCreeps[i].featureName == launchName) {
                    tmpFC = registeredLaunchCreeps[i];
                    break;
                }
            }
        }
        return tmpFC;
    }

    /// <summary>
    /// Used by the Timeline creepr, it sorts out what timelines to display ,and adds mileStones if "contex" is true.
    /// </summary>
    /// <value>The timeline features.</value>
    public List<LockedFeature> TimelineFeatures {
        get {
            List<LockedFeature> returnList = new List<LockedFeature>();
            
            for (int i = 0; i < featureList.Count; i++) {
                if ((featureList[i].unlockLevel > playerLevel) && featureList[i].onTimeLine ) {
                    returnList.Add(featureList[i]);
                }
            }
            if (returnList.Count < 4 && continuousTimeLine) {
                int count = 4 - returnList.Count;
                
                int highestLevel = playerLevel;
                for (int j = 0; j < returnList.Count; j++) {
                    if (returnList[j].unlockLevel > highestLevel) {
                        highestLevel = returnList[j].unlockLevel;
                    }
                }
                int level = LevelThresholdFromLevel(highestLevel);
                for (int i = 0; i < count; i++) {
                    returnList.Add(CreateMileStone(level));
                    level += milestoneLevelGap;
                }
            }
            if (returnList != null ){
                returnList.Sort(delegate(LockedFeature x, LockedFeature y) {
                    return x.unlockLevel.CompareTo(y.unlockLevel);
                });
            }
            return returnList;

        }
    }

    /// <summary>
    /// Creates the LockedFeature for milestone icon
    /// </summary>
    private LockedFeature CreateMileStone(int hitLevel) {
        
        LockedFeature mile = new LockedFeature();
        mile.unlockLevel = hitLevel;
        mile.spriteName = milestoneSpriteName;
        mile.featureName = string.Empty;
        return mile;
    }

    private int LevelThresholdFromLevel(int lvl) {
        return lvl + (milestoneLevelGap - (lvl % milestoneLevelGap));
    }

    private FeatureTimeLine featureTimeLine {
        get {
            if (!gameHasTimeline) {
                return null;
            }
            if (null == _featureTimeLine) {
                _featureTimeLine = ConnectionlessPopupManager.GetWindow<FeatureTimeLine>();
            }
            return _featureTimeLine;
        }
    }

    public static bool PlayerIsPurchaser {
        get {
            return App.Player.TotalPurchase > 0;
        }
    }

    /// <summary>
    /// Gets the unlock level for feature. If server has returned with different unlock level or purchase requirement, we will use that. Otherwise we will use the defaultUnlockLevel.
    /// </summary>
    public static bool IsFeatureUnlocked(string featureName,int defaultUnlockLevel = 0) {
        
        int levelToUnlock = defaultUnlockLevel;
        bool purchaseToUnlock = false;
        
        if (Instance != null){
            LockedFeature f = Instance.GetFeatureFromName(featureName);
            if (f !=null){
                levelToUnlock = f.unlockLevel;
                purchaseToUnlock = f.purchaseRequired;
            }
        }

        if (purchaseToUnlock && !PlayerIsPurchaser) {
            return false;
        }
        return null !=  Instance ? Instance.PlayerLevel >= levelToUnlock : App.Player.level >= levelToUnlock;
    }

    // default unlock levels of features that callers name without a LockedFeature entry
    public enum LockID { VIDEO_CHANNEL = 6, BONUS_BONUS }

    public int PlayerLevel {
        get {
            return playerLevel;
        }
    }

    // data class for handling unlock levels. Use by typing strings in FeatureLocker Inspector
    [System.Serializable]
    public class LockedFeature{
        public enum InfoKey {
            NONE,COUPONS,DAILYGOALS,HAPPYHOUR,LEADERBOARDS,SCRAPBOOKS,TOURNAMENTS,HIGHROLLER,CLUBS,XRAY,FREE_ACE,PLUCK,SHUFFLE,ONE_MORE_FLIP
        }

        private string couponsInfo = "[00f6ff]Coupons:[-] Save money on Credits by using Coupons.";
        private string dailyGoalsInfo = "[00f6ff]Daily Goals:[-] Complete the Daily Goals for a big Credit prize. New Daily Goals every day!";
        private string happyHourInfo = "[00f6ff]Happy Hour:[-] Play during Happy Hour to get special benefits.";
        private string leaderboardInfo = "[00f6ff]Leaderboards:[-] Earn the most winnings and compete against players all over the world.";
        private string scapbookInfo = "[00f6ff]Scrapbooks:[-] Complete Scrapbooks to earn Credit rewards. Use Keys to unlock scapbooks pieces.";
        private string tournamentInfo = "[00f6ff]Tournaments:[-] Compete for huge prize pools by playing in Tournaments.";
        private string highRollerInfo = "[00f6ff]High Roller:[-] Bet up to 300,000! Min bet for each slot is 100!";
        private string clubInfo = "[00f6ff]Clubs:[-] Work together with your Club to earn free credits.";
        private string xRayInfo = "[00f6ff]X RAY MODE:[-] A quick look at one stack of facedown cards.";
        private string freeAceInfo = "[00f6ff]FREE ACE:[-] Scores an Ace you haven't scored yet.";
        private string pluckInfo = "[00f6ff]PLUCK A CARD:[-]  Take any facedown card and play it.";
        private string shuffleInfo = "[00f6ff]SHUFFLE:[-] Shuffle all facedown cards including the deck.";
        private string oneMoreFlipInfo = "[00f6ff]ADDITIONAL FLIP:[-] One more flip of the deck!";
        public string featureName = string.Empty;  //  GameStats -> Register create and Authorize Custom  ( name without spaces id best)
        public string spriteName = string.Empty;  //  use SPRITESHEET_2000 in CommonAssets/GameCommon to find sprite names.
        public UIAtlas spriteAtlas;
        public int unlockLevel;
        public bool purchaseRequired;
        public bool displaysPopUp;
        
        public bool launchOptions;
        public InfoKey localizeInfoKey;

        public bool onTimeLine;
       

        public string GetLocalizedFeatureName {
            get {
                string localizedString = string.Empty;
                switch (localizeInfoKey){
                    case InfoKey.CLUBS:
                        localizedString = Localization.Localize("CLUBS", string.Empty);
                        break;
                    case InfoKey.DAILYGOALS:
                        localizedString = Localization.Localize("DAILY_GOALS", "DAILY GOALS");
                        break;
                    case InfoKey.TOURNAMENTS:
                        localizedString = Localization.Localize("TOURNAMENTS", "TOURNAMENTS");
                        break;
                    default:
                        localizedString = featureName;
                        break;
                }
                return localizedString;
            }
        }


        public string GetLocalizedInfoFromKey{
			get{
				string localizedString = string.Empty;
				switch(localizeInfoKey){
				case InfoKey.COUPONS:
					localizedString = Localization.Localize("feature_coupons", string.Empty);
					break;
				case InfoKey.DAILYGOALS:
					localizedString = Localization.Localize("feature_daily_goals", string.Empty);
					break;
				case InfoKey.HAPPYHOUR:
					localizedString = Localization.Localize("feature_happy_hour", string.Empty);
					break;
				case InfoKey.LEADERBOARDS:
					localizedString = Localization.Localize("feature_leaderboards", string.Empty);
					break;
				case InfoKey.SCRAPBOOKS:
					localizedString = Localization.Localize("feature_scrapbooks", string.Empty);
					break;
				case InfoKey.TOURNAMENTS:
					localizedString = Localization.Localize("feature_tournaments", string.Empty);
					break;
				case InfoKey.CLUBS:
					localizedString = Localization.Localize("feature_locker_clubs", string.Empty);
					break;
                case InfoKey.XRAY:
                    localizedString = Localization.Localize("feature_x_ray", string.Empty);
                    break;
                case InfoKey.FREE_ACE:
                    localizedString = Localization.Localize("feature_free_ace", string.Empty);
                    break;
                case InfoKey.PLUCK:
                    localizedString = Localization.Localize("feature_pluck_a_card", string.Empty);
                    break;
                case InfoKey.SHUFFLE:
                    localizedString = Localization.Localize("feature_shuffle", string.Empty);
                    break;
                case InfoKey.ONE_MORE_FLIP:
                    localizedString = Localization.Localize("feature_additional_flip", string.Empty);
                    break;
				}
				return localizedString;
			}
		}

    }	
}
