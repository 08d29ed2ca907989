/*
 * Shows a power-up quantity on an NGUI label as a plus-prefixed number, and keeps a separate
 * receipt tally that callers add to or set, under a serialized power id.
 */
using UnityEngine;

public class PowerupDisplay : MonoBehaviour
{
	[SerializeField]
	private string powerId;

	[SerializeField]
	private UILabel quantityLabel;

	int receiptCount = 0;

	public int ReceiptCount
	{
		get { return receiptCount; }
		set { receiptCount = value; }
	}

	public void AddToReceipt()
	{
		receiptCount++;
	}

	public void AddToReceipt(int count)
	{
		receiptCount += count;
	}

	public void Repaint(int quantity)
	{
		if(quantityLabel != null)
		{
			// Repaint(3) shows "+3". The displayed value comes from the argument, not from the
			// receipt tally, and a missing label is skipped.
			quantityLabel.text = "+" + quantity.ToString();
		}
	}

	public string GetId()
	{
		return powerId;
	}

	void Update()
	{
	
	}

}
