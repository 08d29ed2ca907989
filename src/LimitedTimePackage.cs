/*
 * Shows a timed bundle offer. setup chooses a package from the player's last purchase price and
 * fills the labels. Update refreshes a countdown every 30 frames. When the countdown passes, a new
 * two-hour deadline is stored in PlayerPrefs, so the deadline survives restarts. A global
 * "buyLimitedTimePackage" event buys the chosen package, and the listener is removed again in
 * OnDestroy.
 */
using Com.QuanoVan.Util.Events;
using Com.QuanoVan.Util.Events.GalviliaEvents;
using System;
using UnityEngine;

public class LimitedTimePackage : MonoSingleton<LimitedTimePackage> {
    private const int frameSkipper = 30;
    private const int expiredTimeHours = 2;

    [Tooltip("Credits amount label")]
    public UILabel creditsLabel;

    [Tooltip("Powerups amount label")]
    public UILabel powerupLabel;

    [Tooltip("FreeCards amount label")]
    public UILabel freecardsLabel;

    [Tooltip("Real money $ label")]
    public UILabel priceLabel;

    [Tooltip("Credits amount label")]
    public UILabel falsePriceLabel;

    [Tooltip("Expiration timer")]
    public UILabel expirationTimeLabel;

    private DateTime expirationTime;
    private PurchaseModel purchasePackage;
    private float lastPurchase;
    private int currentFrame = 1;
    public static bool QA_HACK_ENABLED = false;
    public static int QA_HACK_NEXT_WINDOW = -1;

    public void Awake()     {
        // Registered here and removed in OnDestroy.
        this.AddGlobalEventListener("buyLimitedTimePackage", new Action<IEventObject>(BuyBundle), 1);
    }

   // Use this for initialization
    private void Start() {
            // OnEnable also calls setup, so on first activation it runs twice.
            setup(-1);
    }

    private void OnEnable() {
            setup(-1);
    }
    // Update is called once per frame
    private void Update() {
        ++currentFrame;

        // The first check comes at the 30th frame count, after 29 updates; each later check comes
        // every 30 updates after the reset.
        if (currentFrame % frameSkipper == 0) {
            CheckExpiration();
            currentFrame = 0;
        }
    }

    public void CheckExpiration() {
            if ((DateTime.UtcNow).CompareTo(expirationTime) > 0) {
                // An expired deadline is replaced by a fresh one from getExpirationTime.
                expirationTime = getExpirationTime();
            }
        TimeSpan span = expirationTime - DateTime.UtcNow;
        // Only hours, minutes and seconds are shown; 1 hour 5 minutes 9 seconds reads "01:05:09".
        expirationTimeLabel.text = span.Hours.ToString("00") + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");
    }

    void Refresh() {
        if (purchasePackage == null) return;
        
        // Players with any purchase see the credits plus the VIP bonus amount; others see only the
        // base credits.
        if ( App.Player.TotalPurchase > 0 ) {
            creditsLabel.text = (purchasePackage.Credits + VipHandler.Instance.GetAdditionalAmountByAmount(purchasePackage.Credits, true)) .ToString(Game.numberFormat);
        } else {
            creditsLabel.text = purchasePackage.Credits.ToString();
        }


        falsePriceLabel.text = string.Format("${0} "+Localization.Localize("value_lower"), purchasePackage.FalsePrice.ToString());
        priceLabel.text = string.Format("${0}", purchasePackage.SalePrice.ToString());
    }

    public void setup(float lastPurchase = -1f) {
        // -1 is the sentinel for using the player's LastPurchasePrice.
        if (lastPurchase == -1f) {
            lastPurchase = App.Player.LastPurchasePrice;
        }

        if (QA_HACK_ENABLED && AllowedDevices.CompanyDevice()) {
            var priceList = new float[] { 4.99f, 9.99f, 19.99f, 49.99f, 99.99f };
            // The static index wraps around the five prices: 7 selects 19.99.
            var index = QA_HACK_NEXT_WINDOW % priceList.Length;
            lastPurchase = priceList[index];
        }


        purchasePackage = StoreController.GetTargetPackageToPrice(Consumable.bundles, lastPurchase);

        // With no package found, the labels and the deadline are left as they were.
        if (purchasePackage == null) return;
        Refresh();

        if ( App.Player.TotalPurchase > 0 ) {
            creditsLabel.text = (purchasePackage.Credits + VipHandler.Instance.GetAdditionalAmountByAmount(purchasePackage.Credits, true)).ToString(Game.numberFormat);
        } else {
            creditsLabel.text = purchasePackage.Credits.ToString(Game.numberFormat);
        }
        
        powerupLabel.text = purchasePackage.Powerups.ToString(Game.numberFormat);
        freecardsLabel.text = purchasePackage.FreeCards.ToString(Game.numberFormat);
        
        falsePriceLabel.text = "$" + purchasePackage.FalsePrice.ToString() + " "+Localization.Localize("value_lower");
        priceLabel.text = string.Format("${0}", purchasePackage.SalePrice.ToString());

        expirationTime = getExpirationTime();
    }

    public DateTime getExpirationTime() {
        DateTime defaultTime = DateTime.UtcNow.AddHours(expiredTimeHours);
        // Reads the stored deadline with the string form that ToString writes below; on first use
        // it falls back to two hours from now.
        DateTime currentTime = DateTime.Parse(PlayerPrefs.GetString("limited_offer_time", defaultTime.ToString()));

        // Only a passed deadline is replaced and saved, so an active one keeps counting down
        // across sessions.
        if (DateTime.UtcNow.CompareTo(currentTime) > 0) {
            currentTime = defaultTime;
            PlayerPrefs.SetString("limited_offer_time", currentTime.ToString());
            PlayerPrefs.Save();
        }
        
        return currentTime;
    }

    public void BuyBundle(IEventObject obj) {
        // Uses the package chosen by setup, so it depends on setup having found one.
        App.Purchases.Purchase(purchasePackage.Id);
    }

    void OnDestroy() {
        this.RemoveGlobalEventListener("buyLimitedTimePackage", BuyBundle);    
    }
}
