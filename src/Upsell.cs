/*
 * Switches an upsell panel between a purchase group found among its children and an
 * earn-more-videos group created from a prefab. On each enable, a persisted counter picks the
 * group: an even count shows videos if video rewards are available, otherwise purchase shows, and
 * the count then goes up.
 */
using UnityEngine;
using pririto.events;
using pririto.structures;

public class Upsell : MonoBehaviour
{
    [SerializeField] private GameObject EarnMoreVideosPrefab;

    private GameObject OmniPurchaseGroup;
    private GameObject EarnMoreVideosGroup;
    private bool hasInitialized;
    private bool isSubscribed;
    private int timesOpened;

    private void Awake()
    {
        if(!hasInitialized)
        {
            // Needs a ScalePurchaseOnShow component among the children; without one this line
            // throws and neither group is set up.
            OmniPurchaseGroup = transform.GetComponentInChildren<ScalePurchaseOnShow>().gameObject;
            
            EarnMoreVideosGroup = NGUITools.AddChild(gameObject, EarnMoreVideosPrefab);
            // Copies the prefab's local position and scale, so the instance keeps the prefab's
            // layout under this parent.
            EarnMoreVideosGroup.transform.localPosition = EarnMoreVideosPrefab.transform.localPosition;
            EarnMoreVideosGroup.transform.localScale = EarnMoreVideosPrefab.transform.localScale;
            
            hasInitialized = true;
        }
    }

    private void OnEnable()
    {
        Debug.Log (hasInitialized);
        if(hasInitialized)
        {
            ShowUpsell();
        }
    }

    private void ShowUpsell()
    {
        // Example: stored count 4 with videos available shows videos and saves 5; next time, 5 is
        // odd, so the purchase group shows.
        timesOpened = PlayerPrefs.GetInt("times_looked_at_upsell", 0);
        if(timesOpened % 2 == 0 && AdsWrapper.VideoRewardsAvailable())
        {
            ShowEarnMoreVideos();
        }
        else
        {
            ShowOmniPurchase();
        }

        timesOpened++;
        PlayerPrefs.SetInt("times_looked_at_upsell", timesOpened);
    }

    private void HandleSocialReceiptInviteSucceeded(object sender, System.EventArgs e)
    {
        ShowUpsell();
    }

    public void ShowOmniPurchase()
    {
        OmniPurchaseGroup.SetActive(true);
        EarnMoreVideosGroup.SetActive(false);
    }

    public void ShowEarnMoreVideos()
    {
        OmniPurchaseGroup.SetActive(false);
        EarnMoreVideosGroup.SetActive(true);
        PlayerPrefs.SetInt ("player_open_bonus", 2);
        App.Player.SaveState();
    }
}
