/*
 * Fills the level-up reward panel each time it is enabled. It schedules the coin stack animation,
 * shows the credit bonus, and then either announces a powerup unlocked at the player's current
 * level or shows a powerup count bonus. Both bonuses are doubled while the double_levelup_reward
 * special is active.
 */
using UnityEngine;

public class LevelUpRewardCluster : MonoBehaviour
{
    public GeneralCoinStackManager coinStackManager;
    public CountUpLabel rewardCountUpLabel;
    public CountUpLabel powerupCountUpLabel;
    public int currentLevel;
    public float coinstackDelay = .5f;
    public GameObject powerupRewardGroup;
    public GameObject powerupUnlockedGroup;
    public UISprite unlockedPowerupSprite;
    public UILabel unlockedPowerupName;

    [HideInInspector]
    public float currentReward;
    [HideInInspector]
    public int currentPowerupReward;

    private int unlockPower = -1;

    public void Init()
    {
        // CancelInvoke drops a PlayCoinStack still pending from an earlier enable, so one
        // animation starts coinstackDelay seconds after this one.
        CancelInvoke();
        Invoke("PlayCoinStack", coinstackDelay);

        var mult = SpecialsManager.IsActive(SpecialsManager.double_levelup_reward) ? 2 : 1;
        currentReward = Economy.levelCreditBonus * mult;

        // The float is turned into text and parsed back as a decimal for the count-up label; with
        // a bonus of 500 under the special, mult 2 shows 1000.
        rewardCountUpLabel.SetText(decimal.Parse(currentReward.ToString()));

        // lets see if we unlocked a sweet powerup
        unlockPower = -1;
        // Stops at the first powerup whose unlock level equals the player's level exactly, and
        // saves that index in PlayerPrefs under new_powerup_unlock.
        for (int i = 0; i < Solitaire.POWERUPS_FEATURE_NAMES.Length; i++)
        {
            var f = FeatureLocker.Instance.GetFeatureFromName(Solitaire.POWERUPS_FEATURE_NAMES[i]);
            if (f != null && App.Player.level == f.unlockLevel)
            {
                unlockPower = i;
                unlockedPowerupSprite.spriteName = Solitaire.POWERUPS_SPRITES_NAMES[i];
                unlockedPowerupSprite.MakePixelPerfect();
                unlockedPowerupName.text = Localization.Localize(Solitaire.POWERUPS_LOCALIZE[i], string.Empty);
                PlayerPrefs.SetInt("new_powerup_unlock", i);
                break;
            }
        }

        // An unlock shows the unlocked group and sets a fixed reward of 5, with no multiplier and
        // no count-up label update.
        if (unlockPower >= 0)
        {
            powerupRewardGroup.SetActive(false);
            powerupUnlockedGroup.SetActive(true);
            currentPowerupReward = 5;
        }
        else
        {
            powerupRewardGroup.SetActive(true);
            powerupUnlockedGroup.SetActive(false);
            currentPowerupReward = Economy.levelPowerupBonus * mult;

            powerupCountUpLabel.SetText(decimal.Parse(currentPowerupReward.ToString()));
        }
    }

    void PlayCoinStack()
    {
        NGUITools.SetActive(coinStackManager.gameObject, true);
        coinStackManager.PlayDefaultStackAnimation();
    }

    void OnEnable()
    {
        Init();
    }
}
