/*
 * Turns server awards into store receipts, one award at a time, in order of priority.
 * QueueStoreReceipt drops awards whose id was already queued, wraps the rest with a priority,
 * sorts by that priority and asks ConnectionlessPopupManager to enable this window. Each time the
 * window is enabled, or the receipt queue reports its last receipt closed, the next award is shown
 * and cashed out. The window hides itself once no awards are left.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class StoreReceiptTrigger : DefaultHandler
{
    /// <summary>
    /// The list is sorted in ascending RewardPriority, so index 0 is always the next wrapper to
    /// show.
    /// </summary>
    public static List<RewardWrapper> OrderedRewards = new List<RewardWrapper>();

    /// <summary>
    /// This list is private and only ever added to, so an award id is queued at most once while the
    /// process runs.
    /// </summary>
    private static List<string> existingIds = new List<string>();

    public class RewardWrapper
    {
        public List<Award> RewardList;
        public int RewardPriority;
        public bool ShowStoreAfter;
        public RewardWrapper(List<Award> rewardList, int rewardPriority, bool showStoreAfter = false)
        {
            // The list is copied, so later removals in ShowAward do not change the caller's list.
            RewardList = new List<Award>(rewardList);
            RewardPriority = rewardPriority;
            ShowStoreAfter = showStoreAfter;
        }
    }

    public static void QueueStoreReceipt(List<Award> rewardList, int receiptPriority, bool showStoreAfter = false, int windowPriority = 2)
    {
        if (rewardList.Count <= 0)
        {
            return;
        }

        var newRewardList = new List<Award>(rewardList);
        var usedRewardList = new List<Award>();

        // prevent duplicating awards
        for (int i = 0; i < newRewardList.Count; i++)
        {
            if (existingIds.Contains(newRewardList[i].id))
            {
                continue;
            }

            usedRewardList.Add(newRewardList[i]);
        }

        // If the list is empty or every award was a duplicate, the method returns without enabling
        // the window.
        if (usedRewardList.Count <= 0)
        {
            return;
        }
        
        RewardWrapper rewardWrapper = new RewardWrapper(usedRewardList, receiptPriority, showStoreAfter);
        for (int i = 0; i < usedRewardList.Count; i++)
        {
            existingIds.Add(usedRewardList[i].id);
        }

        OrderedRewards.Add(rewardWrapper);
        // OrderBy is a stable sort, so wrappers with equal priority keep the order in which they
        // were queued.
        OrderedRewards = OrderedRewards.OrderBy(reward => reward.RewardPriority).ToList(); // sort by priority
        ConnectionlessPopupManager.EnableWindow<StoreReceiptTrigger>(windowPriority);
    }

    void Awake()
    {
        // Subscribes to the OnLastReceiptClosed notification that StoreReceiptQueue posts after
        // its final receipt.
        NotificationCenter.DefaultCenter.AddObserver(this, "OnLastReceiptClosed");
    }

    void OnEnable()
    {
        ShowAward();
    }

    private void ShowAward()
    {
        // Only one award is shown per receipt cycle, taken from the front of the highest-priority
        // wrapper.
        var award = OrderedRewards[0].RewardList[0];
        var receiptAward = AwardController.GeneratePairFromAward(award);

        var receipts = new List<ConsumableAmountPair>();
        receipts.Add(receiptAward);
        StoreViewUI.GetInstance().ShowReceipts(receipts, OrderedRewards[0].ShowStoreAfter);

        // The award is cashed out and removed as soon as it is shown, and the wrapper is dropped
        // once its list is empty, so the same award is never shown twice.
        ServerHandler.Instance.CashOutAward(award.id);
        OrderedRewards[0].RewardList.RemoveAt(0);
        if (OrderedRewards[0].RewardList.Count <= 0)
        {
            OrderedRewards.RemoveAt(0);
        }
        App.Player.SaveState();

    }

    private void OnLastReceiptClosed()
    {
        if (OrderedRewards.Count > 0)
        {
            ShowAward();
            return;
        }

        NGUITools.SetActive(this.gameObject,false);
    }
}
