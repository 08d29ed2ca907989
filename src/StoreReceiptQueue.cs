/*
 * Queues currency receipts and shows them one at a time through a single StoreReceiptDisplay.
 * ShowStoreReceipts appends the entries and registers this object with StoreWindowManager. Update
 * then shows the head of the queue whenever the display is hidden. When nothing is left, the
 * object deactivates itself and posts notifications for the VIP bar and the last receipt closing.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreReceiptQueue : MonoBehaviour
{
    [SerializeField] private StoreReceiptDisplay storeReceiptDisplay;
    [SerializeField] private List<ConsumableAmountPair> queue;


    [System.Serializable]
    public class StoreReceipt
    {
        public Consumable consumeableType;
        public float amount = 1000;
    }

    void Awake()
    {

    }


    /// <summary>
    /// Update runs only while this object is active, so the queue advances only while the window is
    /// shown.
    /// </summary>
    void Update()
    {
        // A hidden display means the previous receipt was collected, so the next one is shown.
        if (queue.Count > 0 && !storeReceiptDisplay.gameObject.activeSelf)
        {
            ShowNextReceipt();
        }
        // Only reached with the display still hidden when the queue was already empty, because
        // ShowNextReceipt activates the display and makes this condition false.
        if (gameObject.activeSelf && !storeReceiptDisplay.gameObject.activeSelf)
        {
            NGUITools.SetActive(this.gameObject, false);
            // The queue is already empty by the time this check runs, so the notifications post
            // once, when the last receipt is closed.
            if (queue.Count <= 0)
            {
                onLastReceiptClosed();
            }
        }
    }

    public void ShowNextReceipt()
    {
        if ( StoreController.LogDebug )
        {
            Debug.Log("SHOW NEXT RECEIPT...");
        }

        if (queue.Count > 0)
        {
            // The head of the queue is shown first and then removed, so receipts appear in the
            // order they were added.
            ShowStoreReceipt(queue[0].Key, queue[0].Value, queue[0].Scale, queue[0].ReceiptType);
            queue.RemoveAt(0);
        }
    }

    private void onCollectButtonClicked(GameObject sender)
    {
    }

    private void onLastReceiptClosed()
    {
        if (StoreController.LogDebug)
        {
            Debug.Log("Last Receipt Closed");
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerVIPBar");
        NotificationCenter.DefaultCenter.PostNotification(this, "OnLastReceiptClosed");
    }

    #region PUBLIC INTERFACE

    /// <summary>
    /// Show a single Store receipt 
    /// </summary>
    /// <param name="consumable">Which of the three currencies Credit, Key, Egg</param>
    public void ShowStoreReceipt(Consumable consumable, decimal amount, int scale = 6, ReceiptType receiptType = ReceiptType.PURCHASE)
    {
        if ( StoreController.LogDebug)
        {
            Debug.Log("SHOW STORE RECEIPT " + consumable + " - " + amount + " - " + scale + " - " + receiptType);
        }

        storeReceiptDisplay.Show(consumable, amount, scale, receiptType);
    }

    public void ShowStoreReceipts(List<ConsumableAmountPair> receipts)
    {
        foreach (ConsumableAmountPair p in receipts)
        {
            // Entries with a value of zero or less are dropped, so empty receipts never reach the
            // display.
            if (p.Value > 0)
            {
                queue.Add(p);
            }
        }
        // The object is registered as a window whether or not any entry was queued.
        StoreWindowManager.Instance.Add(gameObject, true);
    }
    #endregion

    void OnDisable()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "UpdatePlayerStats");
        // The display is hidden here so that the next activation starts from a hidden display and
        // Update can show the first queued receipt.
        NGUITools.SetActive(storeReceiptDisplay.gameObject, false);
    }
}
