/*
 * Shows a queued popup listing granted credits, keys, eggs and powerups, and can add credits and
 * keys to the player first. Each Show overload reaches a DoShow that sets the four amount
 * properties in the order credits, keys, eggs, powerups. Each setter hides its group at zero or
 * below; otherwise it writes "+amount" and moves the group to the next free slot in
 * GroupPositions. ShowWindow records the credit and key amounts as display deductions and queues
 * the window, and CollectButtonPressed removes those same amounts and posts UpdatePlayerStats.
 */
using pririto.events;
using pririto.structures;
using UnityEngine;

public class ItemsGrantedWindow : MonoBehaviour
{
    [SerializeField] private GameObject Window;
    /// <summary>
    /// Slots are filled in order by the visible groups; indexes reach 3 when all four groups show,
    /// so four entries are needed then.
    /// </summary>
    [SerializeField] private Vector3[] GroupPositions;
    /// <summary>
    /// Each label's parent is the group that the amount setters show, hide and reposition.
    /// </summary>
    [SerializeField] private UILabel _MessageLabel;
    [SerializeField] private UILabel _CreditsLabel;
    [SerializeField] private UILabel _KeysLabel;
    [SerializeField] private UILabel _EggsLabel;
    [SerializeField] private UILabel _PowerupsLabel;
    [SerializeField] private GameObject _VipNotification;
    [SerializeField] private GameObject _FreeEggNotification;

    private int _CreditsAmount;
    private int _KeysAmount;
    private int _EggsAmount;
    private int _PowerupsAmount;

    private bool[] occupiedPositions = new bool[4];

    private static ItemsGrantedWindow _Instance = null;

    /// <summary>
    /// Fetched from ConnectionlessPopupManager on first use and cached, so every static Show call
    /// drives the same window; a null result is fetched again on the next call.
    /// </summary>
    private static ItemsGrantedWindow Instance
    {
        get
        {
            if (null == _Instance)
            {
                _Instance = ConnectionlessPopupManager.GetWindow<ItemsGrantedWindow>();
            }

            return _Instance;
        }
    }

    private int CreditsAmount
    {
        get { return _CreditsAmount; }
        set
        {
            _CreditsAmount = value;
            // Zero or negative hides the whole group, but the value is still stored and later
            // passed to the deduction calls.
            if (_CreditsAmount <= 0)
            {
                NGUITools.SetActive (_CreditsLabel.transform.parent.gameObject, false);
            }
            else
            {
                NGUITools.SetActive (_CreditsLabel.transform.parent.gameObject, true);    
                _CreditsLabel.text = "+" + _CreditsAmount.ToString();
                // Credits always take slot 0 because no group comes before them.
                _CreditsLabel.transform.parent.localPosition = GroupPositions[0];
            }
        }
    }

    private int KeysAmount
    {
        get { return _KeysAmount; }
        set
        {
            _KeysAmount = value; 
            if (_KeysAmount <= 0)
            {
                NGUITools.SetActive (_KeysLabel.transform.parent.gameObject, false);
            }
            else
            {
                NGUITools.SetActive (_KeysLabel.transform.parent.gameObject, true);    
                _KeysLabel.text = "+" + _KeysAmount.ToString();
                // Slot 1 when credits are visible, else slot 0; this reads CreditsAmount, so
                // credits must be assigned before keys, as every DoShow does.
                _KeysLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(1)];
            }
        }
    }

    private int EggsAmount
    {
        get { return _EggsAmount; }
        set
        {
            _EggsAmount = value;
            if (_EggsAmount <= 0)
            {
                NGUITools.SetActive (_EggsLabel.transform.parent.gameObject, false);
            }
            else
            {
                NGUITools.SetActive (_EggsLabel.transform.parent.gameObject, true);            
                _EggsLabel.text = "+" + _EggsAmount.ToString();
                // Example: credits 0, keys 5, eggs 2 puts eggs in slot 1, because only the keys
                // group precedes them.
                _EggsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(2)];
            }
        }
    }

    private int PowerupsAmount
    {
        get { return _PowerupsAmount; }
        set
        {
            _PowerupsAmount = value;
            if (_PowerupsAmount <= 0)
            {
                NGUITools.SetActive (_PowerupsLabel.transform.parent.gameObject, false);
            }
            else
            {
                NGUITools.SetActive (_PowerupsLabel.transform.parent.gameObject, true);
                _PowerupsLabel.text = "+" + _PowerupsAmount.ToString();
                // Slot equals the number of visible credits, keys and eggs groups, from 0 to 3.
                _PowerupsLabel.transform.parent.localPosition = GroupPositions[GetFirstUnoccupiedIndex(3)];
            }
        }
    }

    public static void Show(int creditsAmt, bool addStatsToPlayer)
    {
        Instance.DoShow(creditsAmt, addStatsToPlayer);
    }

    public static void Show(string message, int creditsAmt)
    {
        Instance.DoShow(message, creditsAmt, 0, 0, 0, false);
    }

    public static void Show(string message, int creditsAmt, bool addStatsToPlayer)
    {
        Instance.DoShow(message, creditsAmt, 0, 0, 0, addStatsToPlayer);
    }

    public static void Show(int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool addStatsToPlayer)
    {
        Instance.DoShow(creditsAmt, keysAmt, eggsAmt, powerupsAmt, addStatsToPlayer);
    }

    public static void Show(int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool vipApplied, bool freeEgg, bool addStatsToPlayer)
    {
        Instance.DoShow (creditsAmt, keysAmt, eggsAmt, powerupsAmt, false, freeEgg, addStatsToPlayer);        
    }

    public static void Show(string message, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool vipApplied, bool freeEgg, bool addStatsToPlayer)
    {
        Instance.DoShow (message, creditsAmt, keysAmt, eggsAmt, powerupsAmt, false, freeEgg, addStatsToPlayer);        
    }

    public static void Show(string message, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool addStatsToPlayer)
    {
        Instance.DoShow(message, creditsAmt, keysAmt, eggsAmt, powerupsAmt, addStatsToPlayer);
    }

    /// <summary>
    /// Sets no message text, so _MessageLabel keeps whatever an earlier message-bearing Show wrote.
    /// </summary>
    private void DoShow(int creditsAmt, bool addStatsToPlayer)
    {
        if(addStatsToPlayer)
        {
            App.Player.AddCredits(creditsAmt);
        }
        CreditsAmount = creditsAmt;
        KeysAmount = 0;
        EggsAmount = 0;
        PowerupsAmount = 0;
        
        NGUITools.SetActive(_VipNotification, false);
        NGUITools.SetActive(_FreeEggNotification, false);
        ShowWindow();
    }

    private void DoShow(string message, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool addStatsToPlayer)
    {
        // Only credits and keys are granted to the player; eggs and powerups are displayed but not
        // added here.
        if(addStatsToPlayer)
        {
            App.Player.AddCredits(creditsAmt);
            App.Player.Properties.keys += keysAmt;
        }
        _MessageLabel.text = message;
        CreditsAmount = creditsAmt;
        KeysAmount = keysAmt;
        EggsAmount = eggsAmt;
        PowerupsAmount = powerupsAmt;
        
        NGUITools.SetActive(_VipNotification, false);
        NGUITools.SetActive(_FreeEggNotification, false);
        ShowWindow();
    }

    private void DoShow(int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool addStatsToPlayer)
    {
        if(addStatsToPlayer)
        {
            App.Player.AddCredits(creditsAmt);
            App.Player.Properties.keys += keysAmt;
        }
        CreditsAmount = creditsAmt;
        KeysAmount = keysAmt;
        EggsAmount = eggsAmt;
        PowerupsAmount = powerupsAmt;
        
        NGUITools.SetActive(_VipNotification, false);
        NGUITools.SetActive(_FreeEggNotification, false);
        ShowWindow();
    }

    private void DoShow(int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool vipApplied, bool freeEgg, bool addStatsToPlayer)
    {
        if (addStatsToPlayer)
        {
            App.Player.AddCredits (creditsAmt);
            App.Player.Properties.keys += keysAmt;
        }
        CreditsAmount = creditsAmt;
        KeysAmount = keysAmt;
        EggsAmount = eggsAmt;
        PowerupsAmount = powerupsAmt;

        // Each notification needs both its flag and a positive amount, so a VIP flag with zero
        // credits still leaves it hidden.
        NGUITools.SetActive (_VipNotification, vipApplied && CreditsAmount > 0);
        NGUITools.SetActive (_FreeEggNotification, freeEgg && EggsAmount > 0);
        ShowWindow();
    }

    private void DoShow(string message, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, bool vipApplied, bool freeEgg, bool addStatsToPlayer)
    {
        if (addStatsToPlayer)
        {
            App.Player.AddCredits (creditsAmt);
            App.Player.Properties.keys += keysAmt;
        }
        _MessageLabel.text = message;
        CreditsAmount = creditsAmt;
        KeysAmount = keysAmt;
        EggsAmount = eggsAmt;
        PowerupsAmount = powerupsAmt;

        NGUITools.SetActive(_VipNotification, vipApplied && CreditsAmount > 0);
        NGUITools.SetActive (_FreeEggNotification, freeEgg && EggsAmount > 0);
        ShowWindow();
    }

    /// <summary>
    /// Counts the visible groups that come before the one at defaultIndex (credits 0, keys 1, eggs
    /// 2, powerups 3). The defaultIndex test leaves out the group itself and later ones, so their
    /// stale values from a previous showing do not matter while the setters run in order. Example:
    /// defaultIndex 3 with credits 10, keys 0 and eggs 4 counts credits and eggs and returns 2.
    /// </summary>
    private int GetFirstUnoccupiedIndex(int defaultIndex)
    {
        int index = 0;

        if (CreditsAmount > 0 && 0 < defaultIndex)
        {
            index++;
        }

        if (KeysAmount > 0 && 1 < defaultIndex)
        {
            index++;
        }

        if (EggsAmount > 0 && 2 < defaultIndex)
        {
            index++;
        }

        if (PowerupsAmount > 0 && 3 < defaultIndex)
        {
            index++;
        }

        return index;
    }

    private void ShowWindow()
    {
        // Passes the stored amounts even when zero or negative, since the setters keep any value
        // and only hide the group.
        PlayerStatsUIDeductibles.AddCreditsDeduction(CreditsAmount);
        PlayerStatsUIDeductibles.AddKeysDeduction(KeysAmount);
        AbstractWindowsManager.Instance.AddToQueue (Window, 0);
    }

    /// <summary>
    /// Relies on CreditsAmount and KeysAmount still holding what ShowWindow deducted; a Show call
    /// in between would make this remove different amounts.
    /// </summary>
    public void CollectButtonPressed()
    {
        PlayerStatsUIDeductibles.RemoveCreditsDeduction(CreditsAmount);
        PlayerStatsUIDeductibles.RemoveKeysDeduction(KeysAmount);
        // Notifies UpdatePlayerStats observers after the deductions are removed.
        NotificationCenter.DefaultCenter.PostNotification (this, "UpdatePlayerStats");
    }
}
