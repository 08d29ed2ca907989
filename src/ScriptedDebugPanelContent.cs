using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PririTo.Core;

/**
 * Large debug panel class. Uses NGUI to generate UI elements and other GameObjects
 */
public class ScriptedDebugPanelContent : ScriptedUI
{
    //============ Section: PlayerInfo Stuff!======================
    private ScriptedLabel playerCredits;
    private ScriptedLabel playerCoins;
    private ScriptedLabel playerLevel;
    private ScriptedLabel playerVipLevel;

    public static float To(float _255)
    {
        return (_255 / 255.0f);
    }

    //sections
    private Color section_lightBlue = new Color(To(37), To(210), To(210));
    private Color section_lightGreen = new Color(To(74), To(218), To(46));
    /// <summary>
    /// RGB (243, 246, 69)
    /// </summary>
    private Color section_lightYellow = new Color(To(243), To(246), To(69));
    /// <summary>
    /// RGB (255, 174, 0)
    /// </summary>
    private Color section_orange = new Color(To(255), To(174), To(0));
    /// <summary>
    /// RGB (125, 0, 255)
    /// </summary>
    private Color section_lightPurple = new Color(To(125), To(0), To(255));
    /// <summary>
    /// RGB (209, 0, 255)
    /// </summary>
    private Color section_pink = new Color(To(209), To(0), To(255));
    /// <summary>
    /// RGB (214, 0, 0)
    /// </summary>
    private Color section_red = new Color(To(214), To(0), To(0));
    private Color section_white = Color.white;
    /// <summary>
    /// RGB (47, 129, 255)
    /// </summary>
    private Color section_blue = new Color(To(47), To(129), To(255));
    /// <summary>
    /// RGB (25, 124, 0)
    /// </summary>
    private Color section_green = new Color(To(25), To(124), To(0));

    /// <summary>
    /// RGB (243, 246, 69)
    /// </summary>
    private Color button_lightYellow = new Color(To(243), To(246), To(69));
    /// <summary>
    /// RGB (255, 174, 0)
    /// </summary>
    private Color button_orange = new Color(To(255), To(174), To(0));
    /// <summary>
    /// RGB (125, 0, 255)
    /// </summary>
    private Color button_lightPurple = new Color(To(125), To(0), To(255));
    /// <summary>
    /// RGB (251, 184, 255)
    /// </summary>
    private Color button_pink = new Color(To(251), To(184), To(255));
    /// <summary>
    /// RGB (47, 129, 255)
    /// </summary>
    private Color button_blue = new Color(To(47), To(129), To(255));
    public Camera levelCamera = null;
    public Transform levelSelector = null;
    public Transform languageSelector = null;
    public UILabel SeasonalSaleStatusLabel = null;

    public Transform OtherDebugsParent = null;

    /// <summary>
    /// Used to disable the ScaleCurve HUD FPS panel
    /// </summary>
    public UIPanel debugFPSPanel;
    /// <summary>
    /// Used to disable the ScaleCurve HUD Memory use panel
    /// </summary>
    public UIPanel debugMemoryPanel;

    public DebugInfoPanel debugInfoPanel = null;
    public DebugLastHit debugLastHit = null;
    public DebugQueuedWindows debugQueuedWindowsPanel = null;

    #region Class Variables

    List<GameObject> reelButtons = new List<GameObject>();
    ScriptedFloatingHud playerInfoDynamicHUD = null;
    ScriptedFloatingHud trackersInfoDynamicHUD = null;
    ScriptedFloatingHud vipFridayDynamicHUD = null;


    [SerializeField]
    private GameObject exitingAppWindow;
    [SerializeField]
    private UILabel exitingAppLabel;

    private ScriptedLabel lastLoad;
    // RNG
    private ScriptedLabel rngBoostedSpins;
    private ScriptedLabel earlySessionSpins;
    private ScriptedLabel bonusWheelBoosted;
    private ScriptedLabel engagementSpins;
    private ScriptedLabel incentiveDay;
    private ScriptedLabel forceBigWin;
    private ScriptedLabel forceWheelJackpot;
    private ScriptedLabel forceTenXFreeSpin;
    private ScriptedLabel giveSixtyFTUXSpins;


    private ScriptedLabel currentDate;
    private ScriptedLabel timeScaleValue;
    private ScriptedLabel githubLog;
    private GameObject minus21days;
    private GameObject plus21days;
    private GameObject minus14days;
    private GameObject plus14days;
    private GameObject minus1days;
    private GameObject plus1days;
    private GameObject minus1daysQuiet;
    private GameObject plus1daysQuiet;
    private GameObject timePlusQuarter;
    private GameObject timePlusHalf;
    private GameObject timePluseThreeQuarter;
    private GameObject timeOne;
    private GameObject timePlusOneAndHalf;
    private GameObject timePlusTwo;

    #endregion
    #region Initialization and Events
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver( this, "UpdatePlayerStats" );

        UpdatePlayerStats();
    }

    void OnDestroy() 
    {
        NotificationCenter.DefaultCenter.RemoveObserver( this, "UpdatePlayerStats" );
    }
    #endregion

    /// <summary>
    /// Keeps the player stats updated
    /// </summary>
    public void UpdatePlayerStats()
    {
        playerCredits.Label.text = App.Player.credits.ToString();
        playerLevel.Label.text = App.Player.level.ToString();

        playerVipLevel.Label.text = VipHandler.Instance.GetVIPLevel().ToString();
    }

    public void generate()
    {        
        ScriptedCollapsibleSection pluginTrackerSection = GenerateCollapsibleSection( section_lightBlue, "Plugin Tracker" );
        ScriptedTable pluginsMethodsInfoRow3 = pluginTrackerSection.GenerateTable( 2, UITable.Direction.Down, 20, 20 );
        UIEventListener.Get(pluginsMethodsInfoRow3.GenerateButton("Github Log", button_pink)).onClick += OnClickGithubInfoPanel;
        UIEventListener.Get(pluginsMethodsInfoRow3.GenerateButton("Trackers", button_pink)).onClick += OnClickTrackersInfoPanel;

        ScriptedTable pluginsMethodsInfoRow4 = pluginTrackerSection.GenerateTable(2, UITable.Direction.Down, 20, 20);
        UIEventListener.Get(pluginsMethodsInfoRow4.GenerateButton("Ads & Videos", button_pink)).onClick += OnClickAdNetworksInfoPanel;
        UIEventListener.Get(pluginsMethodsInfoRow4.GenerateButton("Purchases", button_pink)).onClick += OnClickPurchaseBridgeInfoPanel;

        trackersInfoDynamicHUD = GenerateScriptedFloatingHud("Tracker HUD", OtherDebugsParent);
        playerInfoDynamicHUD = GenerateScriptedFloatingHud("Random HUD", OtherDebugsParent);
        playerInfoDynamicHUD.AddInfo("PLAYER INFO");
        playerInfoDynamicHUD.AddInfo("last load", "\n");

        playerInfoDynamicHUD.AddInfo("in FTUX");

        playerInfoDynamicHUD.AddInfo("RNG boosted spins");
        playerInfoDynamicHUD.AddInfo("early session spins");
        playerInfoDynamicHUD.AddInfo("next bonus wheel boosted", "\n");
        playerInfoDynamicHUD.AddInfo("engagement spins");
        playerInfoDynamicHUD.AddInfo("engagement incentive day");
        playerInfoDynamicHUD.AddInfo(" force big win");
        playerInfoDynamicHUD.AddInfo(" force wheel jackpot");
        playerInfoDynamicHUD.AddInfo(" force 10x freespin");
        playerInfoDynamicHUD.AddInfo(" give 60 RNG spins", "\n");

        playerInfoDynamicHUD.AddInfo("lucky day");
        playerInfoDynamicHUD.AddInfo("lucky day chances");
        playerInfoDynamicHUD.AddInfo("lucky day purchase made", "\n");

        playerInfoDynamicHUD.AddInfo("device id");
        playerInfoDynamicHUD.AddInfo("last/curr app ver");
        

        vipFridayDynamicHUD = GenerateScriptedFloatingHud("VIP HUD", OtherDebugsParent);
        //-------------------
        // general section
        //-------------------
        ScriptedCollapsibleSection generalSection = GenerateCollapsibleSection( section_lightGreen, "General" );

        //---- Button
        ScriptedTable columnTable1_row1 = generalSection.GenerateTable( 2, UITable.Direction.Down, 20, 20 );
        UIEventListener.Get( columnTable1_row1.GenerateButton( "Machines", button_orange ) ).onClick += ShowLevelSelector;

        UIEventListener.Get( columnTable1_row1.GenerateButton( "Languages", button_orange ) ).onClick += ShowLanguageSelector;

        //-------------------
        // player section
        //-------------------
        ScriptedCollapsibleSection playerSection = GenerateCollapsibleSection( section_lightYellow, "Player" );

        //---- Player level
        ScriptedTable levelTable = playerSection.GenerateTable( 2, UITable.Direction.Down, 10, 20 );
        levelTable.GenerateLabel( "Level: ", 275 );
        playerLevel = levelTable.GenerateLabel( "no Level info!", 275 );

        ScriptedTable playerSectionRow_1 = playerSection.GenerateTable( 3, UITable.Direction.Down, 10, 20 );
        UIEventListener.Get( playerSectionRow_1.GenerateButton( "    -   ", button_blue ) ).onClick += OnLevelDownButtonClicked;

        UIEventListener.Get( playerSection.GenerateButton( "Reset Player", button_blue ) ).onClick += OnResetPlayerButtonClicked;
        UIEventListener.Get( playerSectionRow_1.GenerateButton( "   +   ", button_blue ) ).onClick += OnLevelUpButtonClicked;

        //---- Credits
        ScriptedTable creditsTable = playerSection.GenerateTable( 2, UITable.Direction.Down, 10, 20 );
        creditsTable.GenerateLabel( "Credits:", 275 );
        playerCredits = creditsTable.GenerateLabel( "no Credits info!", 275 );

        ScriptedTable playerSectionRow_2 = playerSection.GenerateTable( 2, UITable.Direction.Down, 10, 20 );
        UIEventListener.Get( playerSectionRow_2.GenerateButton( "Reset", button_blue ) ).onClick += ResetCreditsButtonClicked;
        
        UIEventListener.Get( playerSectionRow_2.GenerateButton( "2X", button_blue ) ).onClick += DoubleCreditsButtonClicked;

        //-------------------
        // Main Menu/Lobby
        //-------------------
        ScriptedCollapsibleSection menuSection = GenerateCollapsibleSection( section_orange, "Main Menu/Lobby" );

        ScriptedTable columnTable3_row1 = menuSection.GenerateTable( 2, UITable.Direction.Down, 10, 10 );

        //---- Full row space
        menuSection.GenerateSpace( 10f, 10f );
        //---- Button Notifications
        ScriptedTable columnTable4_row1 = menuSection.GenerateTable( 1, UITable.Direction.Down, 10, 10 );

        columnTable4_row1.GenerateLabel( "Force Notifications", 550 );
        UIEventListener.Get( columnTable4_row1.GenerateButton( "Force Notifications", button_lightPurple ) ).onClick += ForceNotifications;

        //-------------------------
        // Solitaire Cheats Section
        //-------------------------
        if ( Solitaire.Instance ) 
        {
            ScriptedCollapsibleSection solitaireSection = GenerateCollapsibleSection( section_lightYellow, "Solitaire Cheats" );
            //---- Row 1 - Free Cards
            ScriptedTable solitaireSectionRow_1 = solitaireSection.GenerateTable( 1, UITable.Direction.Down, 10, 10 );
            UIEventListener.Get( solitaireSectionRow_1.GenerateButton( "Hack Consolation Award", button_lightPurple ) ).onClick += HackConsolationClicked;

            UIEventListener.Get( solitaireSectionRow_1.GenerateButton( "Add Free Cards", button_lightPurple ) ).onClick += AddFreeCards;
            UIEventListener.Get( solitaireSectionRow_1.GenerateButton( "Show Incentive Pop Up", button_lightPurple ) ).onClick += TriggerIncentiveAdClicked;
            // ROW 2 - full padding.
            solitaireSectionRow_1.GenerateSpace( 1f, 1f );

            //----------------
            // postcard cheats
            //----------------
            solitaireSection.GenerateLabel( "Post Card Cheats", 500 );

            ScriptedTable solitaireSectionRow_2 = solitaireSection.GenerateTable( 3, UITable.Direction.Down, 10, 10 );
            UIEventListener.Get( solitaireSectionRow_2.GenerateButton( "Reset", button_lightPurple ) ).onClick += ResetPostCardsClicked;

            UIEventListener.Get( solitaireSectionRow_2.GenerateButton( "Complete", button_lightPurple ) ).onClick += CompletePostCardClicked;

            UIEventListener.Get( solitaireSectionRow_2.GenerateButton( "Skip", button_lightPurple ) ).onClick += SkipPostCardClicked;
        }

        //---------------
        // other cheats
        //---------------
        ScriptedCollapsibleSection otherCheatsSection = GenerateCollapsibleSection( section_lightPurple, "Other Cheats" );

        UIEventListener.Get( otherCheatsSection.GenerateButton( "Reset Bonus Collect", button_lightPurple ) ).onClick += ResetBonusCollect;

        UIEventListener.Get( otherCheatsSection.GenerateButton( "Reset More Games Bonus", button_lightYellow ) ).onClick += ResetMoreGamesClick;

        UIEventListener.Get( otherCheatsSection.GenerateButton( "Refresh Complimentary VIP Perk", button_lightYellow ) ).onClick += RefreshVipPerk;

        //---- Row 1 - Force Jackpot
        // Row 2 - full padding.
        otherCheatsSection.GenerateSpace( 10f, 40f );
        ScriptedTable otherCheatsSectionRow_2 = otherCheatsSection.GenerateTable( 2, UITable.Direction.Down, 10, 10 );
        ScriptedCheckbox toggleJackpotWheelLabel = otherCheatsSectionRow_2.GenerateCheckbox();
        toggleJackpotWheelLabel.Checkbox.onStateChange += ToggleJackpotWheelButtonClicked;

        toggleJackpotWheelLabel.gameObject.SetActive( true );
        otherCheatsSectionRow_2.GenerateLabel( "Force Jackpot Wheel", 300 );
        // Row 3 - full padding.
        otherCheatsSection.GenerateSpace( 10f, 40f );

        otherCheatsSection.GenerateLabel("--- VIP Friday Hacks ---", 600);
        UIEventListener.Get(otherCheatsSection.GenerateButton("VIP HUD", Color.green)).onClick += ShowVipDebug;
        UIEventListener.Get(otherCheatsSection.GenerateButton("Send VIP Friday Award", button_lightYellow)).onClick += ShowVIPRecognitionFriday;
        UIEventListener.Get(otherCheatsSection.GenerateButton("RESET FRIDAYS", button_blue)).onClick += ResetVIPRecognitionFriday;
        otherCheatsSection.GenerateLabel("(^ allows refresh-on-minimize ^)", 600);
        otherCheatsSection.GenerateLabel("(^       date hacks to work        ^)", 600);
        otherCheatsSection.GenerateLabel("(^  but will make BonusWheel  ^)", 600);
        otherCheatsSection.GenerateLabel("(^        not work properly ;(        ^)", 600);
        otherCheatsSection.GenerateLabel("--- End VIP Friday Hacks ---", 600);

        otherCheatsSection.GenerateSpace(10f, 40f);

        ScriptedGrid otherCheatSectionRow_3 = otherCheatsSection.GenerateGrid(UIGrid.Arrangement.Horizontal, UIGrid.Center.Both, 2, 220, 100, false, true);

        otherCheatSectionRow_3.GenerateLabel("Force Win Double Up", 350);
        ScriptedCheckbox doubleUpCheckbox = otherCheatSectionRow_3.GenerateCheckbox();

        otherCheatsSection.GenerateSpace( 100f, 90f );

        //-------------------
        // Debug HUDs
        //-------------------
        ScriptedCollapsibleSection debugHuds = GenerateCollapsibleSection( section_pink, "Debug HUDs" );

        UIEventListener.Get( debugHuds.GenerateButton( "Debug Info Panel", Color.grey ) ).onClick += OnClickDebugInfoPanel;
        UIEventListener.Get( debugHuds.GenerateButton( "Player Info HUD", Color.yellow ) ).onClick += OnClickRandomHud;
        UIEventListener.Get( debugHuds.GenerateButton( "See Queued Windows", Color.grey ) ).onClick += OnClickDebugQueuedWindows;
        UIEventListener.Get( debugHuds.GenerateButton( "VIP HUD", Color.green ) ).onClick += ShowVipDebug;
        UIEventListener.Get( debugHuds.GenerateButton( "Last Hit Window", Color.grey ) ).onClick += OnClickDebugLastHit;
        UIEventListener.Get( debugHuds.GenerateButton( "Debug Backend", Color.grey ) ).onClick += DebugBackend;
        UIEventListener.Get(debugHuds.GenerateButton("Debug events", Color.grey)).onClick += DebugEvents;

        //----- Frame Rate Button
        UIEventListener.Get( debugHuds.GenerateButton( "Frame Rate: SHOW", Color.grey ) ).onClick += OnToggleFPS;

        //----- Memory Button
        UIEventListener.Get( debugHuds.GenerateButton( "Memory Use: SHOW", Color.grey ) ).onClick += OnToggleMemoryUse;

        //-------------------
        // purchases
        //-------------------
        ScriptedCollapsibleSection storesSection = GenerateCollapsibleSection( section_white, "Store" );

        ScriptedTable storesSectionRow_1 = storesSection.GenerateTable( 2, UITable.Direction.Down, 10, 10 );
        storesSectionRow_1.GenerateLabel( "Vip Level : ", 300 );
        playerVipLevel = storesSectionRow_1.GenerateLabel( "25", 300 );

        ScriptedTable storesSectionRow_2 = storesSection.GenerateTable( 3, UITable.Direction.Down, 10, 10 );
        UIEventListener.Get( storesSectionRow_2.GenerateButton( " - ", Color.red ) ).onClick += DeductVipLevel;

        UIEventListener.Get( storesSectionRow_2.GenerateButton( "RESET", Color.red ) ).onClick += OnResetVipLevelButtonClicked;

        UIEventListener.Get( storesSectionRow_2.GenerateButton( " + ", Color.red ) ).onClick += AddVipLevel;


        ScriptedTable storesSectionRow_3 = storesSection.GenerateTable( 2, UITable.Direction.Down, 10, 10 );
        storesSectionRow_3.GenerateLabel( "Scratcher Iteration Cheat: ", 300 );
        ScriptedCheckbox iterationScratcher = storesSectionRow_3.GenerateCheckbox();
        iterationScratcher.Checkbox.onStateChange += ToggleScratcherIteration;


        ScriptedTable storesSectionRow_4 = storesSection.GenerateTable( 1, UITable.Direction.Down, 10, 10 );
        UIEventListener.Get(storesSectionRow_4.GenerateButton("Next LTO", Color.red)).onClick += NextLTOButtonClicked;

        ScriptedTable storesSectionRow_5 = storesSection.GenerateTable( 1, UITable.Direction.Down, 10, 10 );
        UIEventListener.Get( storesSectionRow_5.GenerateButton( "Reset Purchases", Color.red ) ).onClick += ResetPurchasesButtonClicked;

        UIEventListener.Get( storesSection.GenerateButton( "Remove Ads: PURCHASE!", Color.red ) ).onClick += PurchaseNoAds;

        //-------------------
        //    ---Date & Time
        //-------------------
        ScriptedCollapsibleSection dateAndTimeSection = GenerateCollapsibleSection( section_blue, "Date & Time" );
        ScriptedTable currentDateSectionRow_1 = dateAndTimeSection.GenerateTable( 2, UITable.Direction.Down, 10, 10 );
        currentDateSectionRow_1.GenerateLabel( "Simulated Date:", 300 );
        currentDate = currentDateSectionRow_1.GenerateLabel( DateTimeCheat.GetSimulatedDate(), 300 );
        ScriptedTable dateAndTimeSectionRow_1 = dateAndTimeSection.GenerateTable( 3, UITable.Direction.Down, 10, 10 );

        minus21days = dateAndTimeSectionRow_1.GenerateButton( "-21", Color.blue );
        UIEventListener.Get( minus21days ).onClick += AddDays;

        dateAndTimeSectionRow_1.GenerateSpace( 200f, 10f );


        plus21days = dateAndTimeSectionRow_1.GenerateButton( "+21", Color.blue );
        UIEventListener.Get( plus21days ).onClick += AddDays;

        minus14days = dateAndTimeSectionRow_1.GenerateButton( "-14", Color.blue );
        UIEventListener.Get( minus14days ).onClick += AddDays;

        dateAndTimeSectionRow_1.GenerateSpace( 200f, 10f );


        plus14days = dateAndTimeSectionRow_1.GenerateButton( "+14", Color.blue );
        UIEventListener.Get( plus14days ).onClick += AddDays;


        ScriptedTable dateAndTimeSectionRow_2 = dateAndTimeSection.GenerateTable( 3, UITable.Direction.Down, 10, 10 );

        minus1days = dateAndTimeSectionRow_2.GenerateButton( "-1", Color.blue );
        UIEventListener.Get( minus1days ).onClick += AddDays;

        UIEventListener.Get( dateAndTimeSectionRow_2.GenerateButton( "RESET", Color.red ) ).onClick += OnResetDays;

        plus1days = dateAndTimeSectionRow_2.GenerateButton( "+1", Color.blue );
        UIEventListener.Get( plus1days ).onClick += AddDays;

        dateAndTimeSection.GenerateLabel( "(Minimize)", 200 );

        ScriptedTable dateAndTimeSection_3 = dateAndTimeSection.GenerateTable( 3, UITable.Direction.Down, 10, 10 );
        
        minus1daysQuiet = dateAndTimeSection_3.GenerateButton( "-1", Color.blue );
        UIEventListener.Get( minus1daysQuiet ).onClick += AddDays;

        UIEventListener.Get( dateAndTimeSection_3.GenerateButton( "RESET", Color.red ) ).onClick += OnResetDays;

        plus1daysQuiet = dateAndTimeSection_3.GenerateButton( "+1", Color.blue );
        UIEventListener.Get( plus1daysQuiet ).onClick += AddDays;

        UIEventListener.Get( dateAndTimeSection.GenerateButton( "RESTART GAME", Color.red ) ).onClick += doExitApp;

        //TimeScale Controller
        ScriptedTable timeScaleSectionRow_1 = dateAndTimeSection.GenerateTable( 2, UITable.Direction.Down, 10, 10 );
        timeScaleSectionRow_1.GenerateLabel( "TimeScale ", 300 );
        timeScaleValue = timeScaleSectionRow_1.GenerateLabel( "1.00 ", 200 );

        ScriptedTable timeScaleSectionRow_2 = dateAndTimeSection.GenerateTable( 6, UITable.Direction.Down, 10, 10 );
        timePlusQuarter = timeScaleSectionRow_2.GenerateButton( ".25", new Color( 0.25f, 0.25f, 1.0f ), 80.0f, 80.0f );
        timePlusHalf = timeScaleSectionRow_2.GenerateButton( ".5", new Color( 0.5f, 0.5f, 0.9f ), 80.0f, 80.0f );
        timePluseThreeQuarter = timeScaleSectionRow_2.GenerateButton( ".75", new Color( 0.75f, 0.75f, 0.85f ), 80.0f, 80.0f );
        timeOne = timeScaleSectionRow_2.GenerateButton( "1", new Color( 0.8f, 0.8f, 0.8f ), 80.0f, 80.0f );
        timePlusOneAndHalf = timeScaleSectionRow_2.GenerateButton( "1.5", Color.red, 80.0f, 80.0f );
        timePlusTwo = timeScaleSectionRow_2.GenerateButton( "2", new Color( 1.0f, 0.35f, 0f ), 80.0f, 80.0f );

        UIEventListener.Get( timePlusQuarter ).onClick += TimeScaleSliderChange;
        UIEventListener.Get( timePlusHalf ).onClick += TimeScaleSliderChange;
        UIEventListener.Get( timePluseThreeQuarter ).onClick += TimeScaleSliderChange;
        UIEventListener.Get( timeOne ).onClick += TimeScaleSliderChange;
        UIEventListener.Get( timePlusOneAndHalf ).onClick += TimeScaleSliderChange;
        UIEventListener.Get( timePlusTwo ).onClick += TimeScaleSliderChange;
        //-------------------
        // Ads section
        //-------------------
        ScriptedCollapsibleSection adsSection = GenerateCollapsibleSection( section_green, "Ads" );
        ScriptedTable row1 = adsSection.GenerateTable( 2, UITable.Direction.Down, 20, 20 );
        UIEventListener.Get( row1.GenerateButton( "Force Ads", button_lightYellow ) ).onClick += ForceAdsToShow;

        UIEventListener.Get( row1.GenerateButton( "Video Ads", button_lightYellow ) ).onClick += ForceVideoAdsToShow;

        ScriptedTable row2 = adsSection.GenerateTable( 2, UITable.Direction.Down, 20, 20 );

        UIEventListener.Get( row2.GenerateButton( "Chartboost", button_lightYellow ) ).onClick += ForceChartboostAdsToShow;

        UIEventListener.Get( row2.GenerateButton( "Apploving", button_lightYellow ) ).onClick += ForceApplovinAdsToShow;
        
        ScriptedTable row3 = adsSection.GenerateTable( 2, UITable.Direction.Down, 20, 20 );
        UIEventListener.Get( row3.GenerateButton( "Show Incentive", button_lightYellow ) ).onClick += ForceChartboostAdsToShow;
    }

    public void ShowLevelSelector( GameObject sender ) {
        NGUITools.SetActive( levelCamera.gameObject, !levelSelector.gameObject.activeInHierarchy );
        NGUITools.SetActive( levelSelector.gameObject, !levelSelector.gameObject.activeInHierarchy );

        ScriptedDebugPanel.Instance.ShowDebugTweakPanel( false );
    }

    void ShowLanguageSelector( GameObject sender ) {
        NGUITools.SetActive( languageSelector.gameObject, !languageSelector.gameObject.activeInHierarchy );
        ScriptedDebugPanel.Instance.ShowDebugTweakPanel( false );
    }

    private void onDestroyThisPanel( GameObject sender ) {
        NGUITools.SetActive(this.gameObject, false);
    }

    private void OnResetPlayerButtonClicked( GameObject sender )
    {
        PlayerPrefs.DeleteAll();

        App.Player.level = 1;
        Economy.setLevel( 1 );
        App.Player.experience = 0;
        App.Player.AddCredits( -App.Player.credits + Economy.initialCredits );
        App.Player.Properties.freeCards = 0;
        App.Player.Properties.powerups = new Dictionary<string, int>();
        App.Player.last_daily_credits = DateTime.UtcNow.AddSeconds( -86400 );
        App.Player.no_ads = 1;
        App.Player.Properties.profile_name = "Player";
        App.Player.Properties.profile_avatar_id = 0;
        App.Player.TotalPurchase = 0;
        App.Player.isNew = true;
        App.Player.SaveState();
        NotificationCenter.DefaultCenter.PostNotification( this, "UpdatePlayerStats" );

        if ( AllowedDevices.CompanyDevice() )
            ServerHandler.Instance.RequestDataFlush();

        SendMessage("ResetWindowPosition");
        StartCoroutine(ExitApp());
    }

    private void doExitApp(GameObject sender)
    {
        StartCoroutine(ExitApp());
    }

    private IEnumerator ExitApp()
    {
        NGUITools.SetActive(exitingAppWindow.gameObject, true);

        exitingAppLabel.text = "Exiting App in... 3";
        yield return new WaitForSeconds(1f);
        exitingAppLabel.text = "Exiting App in... 2";
        yield return new WaitForSeconds(1f);
        exitingAppLabel.text = "Exiting App in... 1";
        yield return new WaitForSeconds(1f);
        exitingAppLabel.text = "Exiting App in... 0";
        
        Application.Quit();
    }

    private void OnResetVipLevelButtonClicked( GameObject sender ) {
        App.Player.TotalPurchase = 0;
        App.Player.VipPonts = 0;
        App.Player.SaveState();

        NotificationCenter.DefaultCenter.PostNotification( this, "UpdatePlayerVIPBar" );
        NotificationCenter.DefaultCenter.PostNotification( this, "UpdatePlayerStats" );
    }

    private void NextLTOButtonClicked(GameObject sender)
    {
        LimitedTimePackage.QA_HACK_ENABLED = true;
        LimitedTimePackage.QA_HACK_NEXT_WINDOW++;
        if (LimitedTimePackage.Instance && LimitedTimePackage.Instance.gameObject.activeSelf)
        {
            NGUITools.SetActive(LimitedTimePackage.Instance.gameObject, false);
        }
        ConnectionlessPopupManager.EnableWindow<LimitedTimePackage>(128, true);
    }

    private void ResetPurchasesButtonClicked( GameObject sender ) {
        App.Player.TotalPurchase = 0;
        App.Player.no_ads = 0;
        App.Player.SaveState();
    }

    private void OnLevelDownButtonClicked( GameObject sender ) {
        if ( App.Player.level > 1 ) {
            App.Player.level -= 1;
            App.Player.SaveState();
            Economy.setLevel( App.Player.level );
            UpdatePlayerStats();
            NotificationCenter.DefaultCenter.PostNotification( this, "UpdatePlayerStats" );
        }
    }

    private void OnLevelUpButtonClicked( GameObject sender ) {
        App.Player.level += 1;
        App.Player.SaveState();
        Economy.setLevel( App.Player.level );
        UpdatePlayerStats();
        NotificationCenter.DefaultCenter.PostNotification( this, "UpdatePlayerStats" );
    }

    private void ResetCreditsButtonClicked( GameObject sender ) {
        App.Player.AddCredits( -App.Player.credits );
        App.Player.SaveState();
        NotificationCenter.DefaultCenter.PostNotification( this, "UpdatePlayerStats" );
    }

    private void DoubleCreditsButtonClicked( GameObject sender ) {
        if ( App.Player.credits > 0 )
            App.Player.AddCredits( App.Player.credits );
        else
            App.Player.AddCredits( 100 );
        App.Player.SaveState();
        NotificationCenter.DefaultCenter.PostNotification( this, "UpdatePlayerStats" );
    }

    public void ShowButtonLevelLoaderDebuggers( GameObject sender ) {
        Debug.Log("Button Level Loaders no longer exist!");
    }

    private void ForceNotifications( GameObject sender ) {
        ScheduleNotificationManager.QueueAllNotifications();
    }

    private void HackConsolationClicked( GameObject sender ) {
        Solitaire.HackConsolationAward();

    }

    private void TriggerIncentiveAdClicked( GameObject sender )
    {
        AdsWrapper.ForceAdsToShow();
        Solitaire.Instance.ShowIncentiveAd();
    }

    private void AddFreeCards( GameObject sender ) {
        App.Player.Properties.freeCards += 5200;
        App.Player.Properties.Save();
    }

    private void ResetPostCardsClicked( GameObject sender ) {
        PlayerProgress.resetData();
    }

    private void CompletePostCardClicked( GameObject sender ) {
        LocationProgress locationProgress = PlayerProgress.getLocationProgress( "standard" );
        if ( locationProgress != null )
            locationProgress.setForLevelUp();
    }

    private void SkipPostCardClicked( GameObject sender ) {
        LocationProgress locationProgress = PlayerProgress.getLocationProgress( "standard" );
        if ( locationProgress != null )
            locationProgress.skipCurrentCard();
    }

    //---------------------------//
    // DEV/DEBUG METHODS
    //---------------------------//

    /// <summary>
    ///  Activate DebugBackend class at runtime.
    /// </summary>
    /// <param name="sender"></param>
    public void DebugBackend( GameObject sender )
    {
        Debug.Log( "Debug Backend (SlotsApp)" );

        DebugBackend debugger = ( DebugBackend )FindObjectOfType( typeof( DebugBackend ) );

        if ( debugger == null )
        {
            debugger = gameObject.AddComponent<DebugBackend>();
        }

        if ( debugger != null )
        {
            debugger.activate = true;
        }
    }

    private void DebugEvents( GameObject sender )
    {
        Debug.Log("Debug Events");
        AuditTracker debugger = (AuditTracker)FindObjectOfType(typeof(AuditTracker));

        if (debugger == null)
        {
            GameObject track = new GameObject();
            track.AddComponent<AuditTracker>();
            debugger = track.GetComponent<AuditTracker>();
        }

        if (debugger != null)
        {
            debugger.activate = true;
        }
    }

    private void ResetDailyGoals( GameObject sender ) {
        MonoSingletonSelfGenerating<DailyGoalsManager>.Instance.QAHACKResetDailyGoals();
        OtherWindowsManager.Instance.ClearQueueAndDisableCurrentWindow();
    }

    /// <summary>
    /// This sets the last_daily_credits timestamp massively negative, so that the Bonus Credits Collect window will appear.
    /// </summary>
    /// <param name="sender"></param>
    public void ResetBonusCollect( GameObject sender ) {
        Debug.Log( "Reseting bonus collect (last_daily_credits)" );

        if ( App.Player == null ) {
            Debug.LogError( "App.Player is null" );
            return;
        }

        App.Player.last_daily_credits = DateTime.UtcNow.AddSeconds( Economy.periodicIntervalSeconds * -10 );
        App.Player.SaveState();
    }

    /// <summary>
    /// Sets if scratchers is in Iteration Debug Mode.
    /// </summary>
    /// <param name="scratcherIterationToggle"></param>
    public void ToggleScratcherIteration(bool scratcherIterationToggle)
    {
        ScratchCardHandler.toggleIter = scratcherIterationToggle;
    }

    /// <summary>
    /// Controlls Time.Scale for rapid FTUX builds
    /// </summary>
    /// <param name="sender"></param>
    private void TimeScaleSliderChange( GameObject sender ) {
        if ( sender == timePlusQuarter ) {
            timeScaleValue.Label.text = ".25"; Time.timeScale = 0.25f;
        }
        else if ( sender == timePlusHalf ) {
            timeScaleValue.Label.text = ".5"; Time.timeScale = 0.5f;
        }
        else if ( sender == timePluseThreeQuarter ) {
            timeScaleValue.Label.text = ".75"; Time.timeScale = 0.75f;
        }
        else if ( sender == timeOne ) {
            timeScaleValue.Label.text = "1"; Time.timeScale = 1f;
        }
        else if ( sender == timePlusOneAndHalf ) {
            timeScaleValue.Label.text = "1.5"; Time.timeScale = 1.5f;
        }
        else if ( sender == timePlusTwo ) {
            timeScaleValue.Label.text = "2"; Time.timeScale = 2f;
        }
    }

    private void PurchaseNoAds( GameObject sender ) {
    }

    private void ResetMoreGamesClick(GameObject sender)
    {
        Debug.LogWarning("CS: RESET MORE GAMES");
        App.Player.Properties.ResetLastMoreGames();
    }
    #region Other Hacks
    private void ShowVipDebug(GameObject sender)
    {
        NGUITools.SetActive(vipFridayDynamicHUD.gameObject, true);
    }
    private void ShowVIPRecognitionFriday(GameObject sender)
    {
        VipRecognitionFriday friday = FindObjectOfType<VipRecognitionFriday>();
        if (friday != null)
        {
            friday.DebugHackShowFridayAward();
        }
    }
    private void ResetVIPRecognitionFriday(GameObject sender)
    {
        VipRecognitionFriday.Reset();
    }

    private void RefreshVipPerk(GameObject sender)
    {
    }

    private void ToggleJackpotWheelButtonClicked(bool value)
    {
    }
    #endregion

    #region render metrics
    private void OnToggleFPS( GameObject sender ) {
        NGUITools.SetActive( debugFPSPanel.gameObject, !debugFPSPanel.gameObject.activeInHierarchy );
    }

    private void OnToggleMemoryUse( GameObject sender ) {
        NGUITools.SetActive( debugMemoryPanel.gameObject, !debugMemoryPanel.gameObject.activeInHierarchy );
    }
    #endregion render metrics

    #region step widgets
    private void OnClickSwitchToWhiteListedDevice( GameObject sender ) {
#if UNITY_WSA
        // Force white listed device.
        AllowedDevices.HackForceSetIsThisDeviceGuaranteed( true, true );

        if ( AllowedDevices.IsThisDeviceGuaranteed )
            Debug.Log( "<color=green>Switch to white listed device confirmed! GLORY BE!</color>" );
        else
            Debug.LogWarning( "<color=red>WARNING: Switch to white listed NOT confirmed. Something is wrong.</color>" );
#endif
    }
    #endregion step widgets

    #region Debug Info Panel
    private void OnClickDebugInfoPanel( GameObject sender ) {
        if ( debugInfoPanel ) {
            // clear any previous data being displayed
            debugInfoPanel.Clear();
            debugInfoPanel.DebugInfoPanelInitialRefresh();

            NGUITools.SetActive( debugInfoPanel.gameObject, true );
            return;
        }

        Debug.LogError( "Couldn't find debugInfoPanel. No cheats for you!" );
    }
    #endregion Debug Info Panel

    #region Debug Simulated Info Panels
    void OnClickTrackersInfoPanel(GameObject sender)
    {
        string trackerStatus = string.Empty;

        if ( debugInfoPanel ) {
            trackersInfoDynamicHUD.Clear();
            trackersInfoDynamicHUD.AddInfo("Trackers Status", "\n" + trackerStatus);

            NGUITools.SetActive(trackersInfoDynamicHUD.gameObject, true);
        }
    }

    void OnClickAdNetworksInfoPanel(GameObject sender)
    {
        string adNetworkStatus = string.Empty;

        if ( debugInfoPanel ) {
            trackersInfoDynamicHUD.Clear();
            trackersInfoDynamicHUD.AddInfo("Ad Networks Status", "\n" + adNetworkStatus);

            NGUITools.SetActive(trackersInfoDynamicHUD.gameObject, true);
        }
    }

    void OnClickPurchaseBridgeInfoPanel(GameObject sender)
    {
        string purchaseBridgeStatus = string.Empty;

        if ( debugInfoPanel ) {
            trackersInfoDynamicHUD.Clear();
            trackersInfoDynamicHUD.AddInfo("Purchase Bridge Status", "\n\n" + purchaseBridgeStatus);

            NGUITools.SetActive(trackersInfoDynamicHUD.gameObject, true);
        }
    }

    void OnClickGithubInfoPanel(GameObject sender)
    {
        string statusInfo = string.Empty;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.pririto.helpers.ActivityHelper"))
        using (AndroidJavaObject helper = jc.CallStatic<AndroidJavaObject>("instance"))
        {
            statusInfo = helper.Call<string>("getGitHubLog");
        }

        if (debugInfoPanel)
        {
            trackersInfoDynamicHUD.Clear();
            trackersInfoDynamicHUD.AddInfo("Github Log", "\n\n" + statusInfo.Replace("\n", "\n\n"));
            NGUITools.SetActive(trackersInfoDynamicHUD.gameObject, true);
        }
    }

    /// <summary>
    /// Info about app and other lots of crazy stuff.
    /// </summary>
    /// <param name="sender"></param>
    void OnClickRandomHud( GameObject sender ) {
        if ( playerInfoDynamicHUD ) {
            NGUITools.SetActive(playerInfoDynamicHUD.gameObject, true);
            return;
        }
        else
            Debug.LogError( "Couldnt find randomHud. Haha, no window info for you!" );
    }


    void OnClickDebugQueuedWindows( GameObject sender ) {
        if ( debugQueuedWindowsPanel ) {
            NGUITools.SetActive( debugQueuedWindowsPanel.gameObject, true );
            ScriptedDebugPanel.Instance.ShowDebugTweakPanel( false );
            return;
        }
        else
            Debug.LogError( "Couldnt find debugQueuedWindowsPanel. Haha, no window info for you!" );
    }

    void OnClickDebugLastHit(GameObject sender)
    {
        if (debugLastHit)
        {
            NGUITools.SetActive(debugLastHit.gameObject, true);
            ScriptedDebugPanel.Instance.ShowDebugTweakPanel(false);
            return;
        }
        else
            Debug.LogError("Couldnt find debugLastHit. Haha, no window info for you!");
    }

    void AddVipLevel(GameObject sender) {
        if ( VipHandler.Instance.GetVIPLevel() >= VipHandler.Instance.GetMaxVIPLevel() )
            return;

        App.Player.VipPonts += VipHandler.Instance.GetTotalPointsToEarnThisLevel();
        App.Player.SaveState();

        NotificationCenter.DefaultCenter.PostNotification( this, "UpdatePlayerVIPBar" );
        NotificationCenter.DefaultCenter.PostNotification( this, "UpdatePlayerStats" );


    }

    void DeductVipLevel( GameObject sender ) {
        if ( VipHandler.Instance.GetVIPLevel() <= 0 )
            return;

        App.Player.VipPonts = VipHandler.Instance.GetRequiredPointsByIndex( VipHandler.Instance.GetVIPLevel() - 2 );
        App.Player.SaveState();

        NotificationCenter.DefaultCenter.PostNotification( this, "UpdatePlayerVIPBar" );
        NotificationCenter.DefaultCenter.PostNotification( this, "UpdatePlayerStats" );
    }

    void ForceAdsToShow( GameObject sender ) {
        AdsWrapper.ForceAdsToShow();
    }

    void ForceVideoAdsToShow( GameObject sender ) {
        AdsWrapper.ForceVideoAdsToShow();
    }

    void ForceChartboostAdsToShow( GameObject sender ) {
        AdsWrapper.ForceChartboostOnly();
    }

    void ForceApplovinAdsToShow( GameObject sender ) {
        AdsWrapper.ForceApplovinOnly();
    }

    #endregion Debug Backend Simulated Info Panels

    void OnResetDays( GameObject sender ) {
        GetComponent<DateTimeCheat>().ResetDays( sender );
        currentDate.Label.text = DateTimeCheat.GetSimulatedDate();
    }

    void AddDays( GameObject sender ) {
        if ( sender == plus21days ) {
            GetComponent<DateTimeCheat>().AddDays( 21, true );
        }
        else if ( sender == minus21days ) {
            GetComponent<DateTimeCheat>().AddDays( -21, true );
        }
        else if ( sender == plus14days ) {
            GetComponent<DateTimeCheat>().AddDays( 14, true );
        }
        else if ( sender == minus14days ) {
            GetComponent<DateTimeCheat>().AddDays( -14, true );
        }
        else if ( sender == plus1days ) {
            GetComponent<DateTimeCheat>().AddDays( 1, true );
        }
        else if ( sender == minus1days ) {
            GetComponent<DateTimeCheat>().AddDays( -1, true );
        }
        else if ( sender == plus1daysQuiet ) {
            GetComponent<DateTimeCheat>().AddDays( 1, false );
        }
        else if ( sender == minus1daysQuiet ) {
            GetComponent<DateTimeCheat>().AddDays( -1, false );
        }

        currentDate.Label.text = DateTimeCheat.GetSimulatedDate();
    }
}
