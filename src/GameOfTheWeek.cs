/*
 * Offers the first promo from InstalledAppsPlugin.NetworkPromos and pays a credit reward once that
 * game is found installed. init starts only after both the OnDataReady and
 * OnInstalledAppsResponded notifications have arrived, in either order. For each package,
 * App.Player.networkPromo holds either the INSTALLED marker or the UTC time of the last prompt.
 * init uses that value to prompt again after a day or to grant the reward. OnApplicationPause
 * re-checks installation when the app resumes after a prompt.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using pririto.plugins;

public class GameOfTheWeek : MonoSingletonSelfGenerating<GameOfTheWeek>
{
    /// <summary>
    /// The reward is the credit amount of the credits package priced nearest to this value.
    /// </summary>
    private const float TARGET_PRICE_REWARD = 1.99f;
    private const float LEVEL_LOCKED = 4; //locked until level 4
    private static string INSTALLED = "INSTALLED";

    private string promoPackageName;
    private decimal installedReward;

    private bool checkInstallation = false;
    private bool onDataInitialized;
    private bool onInstalledAppInitialized;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "OnInstalledAppsResponded");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
    }

    void OnDataReady()
    {
        onDataInitialized = true;
        // Each handler sets its own flag and then tests both, so whichever notification arrives
        // second starts init.
        if (onDataInitialized && onInstalledAppInitialized)
        {
            init(InstalledAppsPlugin.NetworkPromos);
        }
    }

    void OnInstalledAppsResponded()
    {
        // With a missing or empty promo list this flag stays unset, so neither handler starts
        // init.
        if (InstalledAppsPlugin.NetworkPromos != null && InstalledAppsPlugin.NetworkPromos.Count > 0)
        {
            onInstalledAppInitialized = true;
            if (onDataInitialized && onInstalledAppInitialized)
            {
                init(InstalledAppsPlugin.NetworkPromos);
            }
        }
    }
    
    public void init(List<object> networkPromos)
    {
        if (networkPromos == null || networkPromos.Count<=0)
        {
            return;
        }
     
        // Players below level 4 and players who have made any purchase are not offered the promo.
        if (App.Player.level < LEVEL_LOCKED)
        {
            return;
        }

        if (App.Player.TotalPurchase > 0)
        {
            return;
        }
        // Only the first promo is used. It must be a dictionary with package_name, name, asset and
        // message entries.
        Dictionary<string, object> promoGame = (Dictionary<string, object>)networkPromos[0];
        promoPackageName = (string)promoGame["package_name"].ToString().Trim();
        string promoName = promoGame["name"].ToString();
        string promoIconImageUrl = promoGame["asset"].ToString();
        string promoMessage = promoGame["message"].ToString();
        string packageName = App.Config.Key("packageName");

        if (promoName == packageName)
        {
            return;
        }

        bool inst = InstalledAppsPlugin.IsInstalled(promoPackageName);
        
        bool pkValuesContainsPromo = App.Player.networkPromo.ContainsKey(promoPackageName);
        installedReward = getInstalledReward(TARGET_PRICE_REWARD);

        // On first sighting, an already installed package is only marked INSTALLED and gets no
        // reward. Otherwise the user is prompted.
        if (!pkValuesContainsPromo)
        {
            if (inst)
            {
                //Feature we didnt notify user, but game is detected, add INSTALLED FLAG
                App.Player.networkPromo.Add(promoPackageName, INSTALLED);
            }
            else 
            {
                //Prompt User To Install Game, mark date
                PromptUserToInstallGame(promoPackageName, promoName, promoIconImageUrl, installedReward);
            }
        }
        else
        {
            string pkItemValue = App.Player.networkPromo[promoPackageName];
            if (pkItemValue != INSTALLED)
            { 
                if (inst)
                {
                    App.Player.networkPromo[promoPackageName] = INSTALLED;
                    addInsatalledReward(installedReward); 
                }
                else
                {   //Check if prompt/promted > 1D
                    // The value parsed here is the DateTime.UtcNow string written by
                    // PromptUserToInstallGame. For example, a prompt 30 hours ago gives 1.25 days,
                    // so the prompt is shown again.
                    DateTime pkDateTime = DateTime.Parse(pkItemValue);
                    double totalDays = (DateTime.UtcNow - pkDateTime).TotalDays;
                    if (totalDays >= 1)
                    {
                        PromptUserToInstallGame(promoPackageName, promoName, promoIconImageUrl, installedReward);
                    }
                }
            }
        }
        App.Player.SaveState();

    }

    private void PromptUserToInstallGame(string promoPackageName, string promoName, string promoIconImageUrl, decimal installedReward)
    {
        // In the first session no prompt is shown and no time is stored, so a later init tries
        // again.
        if (App.Player.Properties.isFirstSession)
        {
            return;
        }
        // Storing the time makes the entry non-INSTALLED, so a later detected install earns the
        // reward.
        App.Player.networkPromo[promoPackageName] = DateTime.UtcNow.ToString();
        GameOfTheWeekWindow window =  ConnectionlessPopupManager.EnableWindow<GameOfTheWeekWindow>(ConnectionlessPopupManager.WindowLevel.GAME_OF_THE_WEEK, true);
        window.init(promoName, promoIconImageUrl, promoPackageName, installedReward);
        checkInstallation = true;
    }


    private decimal getInstalledReward(float targetPrice)
    {
        List<PurchaseModel> packages = StoreController.GetNearestPackagesToPrice(Consumable.credits, targetPrice, 1);
        if (packages.Count > 0)
        {
            PurchaseModel model = packages[0];
            return model.Credits;
        }

        return 0;
    }

    public void OnApplicationPause(bool pauseStatus)
    {
        // Only resuming (pauseStatus false) is handled. promoPackageName stays null until init
        // reads a promo.
        if (pauseStatus == true)
            return;

        if (promoPackageName == null)
            return;

        if (checkInstallation)
        {
            //user could have just clicked on button to install, check if game installed, then give reward
            bool inst = InstalledAppsPlugin.IsInstalled(promoPackageName);
            string pkItemValue = App.Player.networkPromo[promoPackageName];
            if (inst && pkItemValue != null && pkItemValue != INSTALLED)
            {
                App.Player.networkPromo[promoPackageName] = INSTALLED;
                addInsatalledReward(installedReward); 
            }
        }
    }
    
    private void addInsatalledReward(decimal installedReward)
    {
        // Clamps the decimal reward to int range before casting, so a value above int.MaxValue
        // becomes int.MaxValue.
        int validCredits = (int)Math.Min(installedReward, int.MaxValue); 

        List<ConsumableAmountPair> list = new List<ConsumableAmountPair>();
        ConsumableAmountPair cr = new ConsumableAmountPair(Consumable.credits, validCredits, 1, ReceiptType.AWARD);
        list.Add(cr);

        App.Player.AddCredits(validCredits);
        App.Player.SaveState();
        StoreViewUI.GetInstance().ShowReceipts(list, false);
    }

}
