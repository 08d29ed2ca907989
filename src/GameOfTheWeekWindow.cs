/*
 * Shows the promoted game's name, reward and icon in the window that GameOfTheWeek opens. When the
 * install event fires, it passes the package to InstalledAppsPlugin.OpenApp. init fills the labels
 * and then loads the icon. LoadAsset either downloads the icon under a local name built from the
 * asset name or loads an existing local copy, and OnImageLoaded applies the texture.
 */
using UnityEngine;
using pririto.net;
using pririto.plugins;
using Com.QuanoVan.Util.Events.GalviliaEvents;

public class GameOfTheWeekWindow : MonoBehaviour
{
    [SerializeField] 
    private UILabel gameNameLabel;
    [SerializeField]
    private UILabel rewardLabel;
    [SerializeField] 
    private UITexture assetIconTexture;

    private string assetName;
    private string gamePackage;

    bool imageLoaded;
    int ghostNumber = 0;

    public void Awake()
    {
        // Added in Awake and removed in OnDestroy, so the listener lasts as long as this window
        // instance.
        EventExtension.AddGlobalEventListener(this, "installGameOfTheWeek", OnInstallButton, 1);
    }

    public void init(string gameName, string assetName, string gamePackage, decimal reward)
    {
        this.assetName = assetName;
        this.gamePackage = gamePackage;
        gameNameLabel.text = gameName;
        rewardLabel.text = reward.ToString(Game.numberFormat)+" "+Localization.Localize(App.StoreConfig.CurrencyTheme.MainCurrencyPrettyName, string.Empty);
        LoadAsset();
    }

    void OnInstallButton(IEventObject obj)
    {
        Debug.Log("GameOfTheWeekWindow : installGameOfTheWeek");
        if (gamePackage != null)
        {
            InstalledAppsPlugin.OpenApp(gamePackage, "utm_source=gameoftheweek");
        }
    }
    
    private void LoadAsset()
    {
        string promoIconRemote = "https://cdn.gamestudio.example/network_games/" + assetName;
        string promoIconLocal = "networkgameicon" + assetName;

        if (!ImageRequest.ImageInLocal(promoIconLocal))
        {
            // The request object is not kept. OnImageLoaded receives the texture when the request
            // completes.
            ImageRequest request = new ImageRequest(promoIconRemote, promoIconLocal, OnImageLoaded, localize: false, saveToServer: false);
        }
        else
        {
            if (assetName == null) 
                return;
            if(!imageLoaded)
            {
                Debug.Log("Loading local " + promoIconLocal);
                OnImageLoaded(ImageRequest.LoadLocally(promoIconRemote, promoIconLocal));
            }
        }
    }

    private void OnImageLoaded(Texture2D t)
    {
        imageLoaded = true;
        // imageLoaded is set even for a null texture, so the local branch does not load again
        // after a failed load.
        if (t == null)
            return;
        if (assetIconTexture != null)
        {
            assetIconTexture.mainTexture = t;
            assetIconTexture.enabled = true;
        }
        else
        {
            ghostNumber++;
            Debug.LogError("Detected zombie ghost object " + ghostNumber + " time(s), this is OK but potential fix in VPoker as of 09 Mar 2015. Ask Alex/Sam.");
        }
    }

    private void OnDestroy()
    {
        EventExtension.RemoveGlobalEventListener(this, "installGameOfTheWeek", OnInstallButton);
    }
    
}
