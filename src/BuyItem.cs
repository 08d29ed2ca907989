/*
 * One store row that shows a price and up to four bundle amounts (credits, keys, eggs, power-ups)
 * scaled by a multiplier, and raises ItemClicked when pressed. Setup assigns everything through
 * property setters. Each setter truncates the scaled amount to an int and hides its group when the
 * amount is zero or less; otherwise it fills the label and moves the group into the next free
 * GroupPositions slot. A separate handshake waits for both the price and the sale-price load
 * messages before calling SetupPriceLabels.
 */
using System;
using UnityEngine;

public class BuyItem : MonoBehaviour
{
	//Use unity labels for 2X baked in text
	[SerializeField]
	private Vector3[] GroupPositions;
	[SerializeField]
	private UILabel _CreditsLabel;
	[SerializeField]
	private UILabel _KeysLabel;
	[SerializeField]
	private UILabel _EggsLabel;
	[SerializeField]
	private UILabel _PowerupsLabel;
	[SerializeField]
	private UIButton _ButtonToLock;

	//storage vars to multiply
	private int _CreditsAmount;
	private int _KeysAmount;
	private int _EggsAmount;
	private int _PowerupsAmount;
	private float _Price;
	private float _Multiplier = 1.0f;

	private bool[] occupiedPositions = new bool[4];

	public event EventHandler ItemClicked;

	public UILabel priceLabel;
	public UILabel itemValueLabel;
	public String id;
	public GameObject[] disableWhenOnSale;			// Disable this if there is currently an item on sale.

	public float Multiplier
	{
		get { return _Multiplier; }
		set
		{
			// Equal values return early, so labels are rebuilt only when the factor actually
			// changes.
			if (_Multiplier == value)
				return;
			_Multiplier = value;
			RefreshMultiplier();
		}
	}

	public int CreditsAmount
	{
		get { return _CreditsAmount; }
		private set
		{
			float temp = value * Multiplier;
			// Truncates toward zero: 3 at multiplier 1.5 gives 4.5, which is stored as 4.
			_CreditsAmount = (int)temp;

			//If there is no credit's label, just return.
			if (null == _CreditsLabel)
				return;

			if (_CreditsAmount <= 0)
			{
				// The label's grandparent is toggled, so the whole group disappears, not only the
				// text.
				NGUITools.SetActive(GetAppropriateTransform(_CreditsLabel).gameObject, false);
			}
			else
			{
				NGUITools.SetActive(GetAppropriateTransform(_CreditsLabel).gameObject, true);
				_CreditsLabel.text = _CreditsAmount.ToString("#,###");
				//Adjust position
				GetAppropriateTransform(_CreditsLabel).localPosition = GroupPositions[0];
			}
		}
	}

	public int KeysAmount
	{
		get { return _KeysAmount; }
		private set
		{
			float temp = value * Multiplier;
			// Keys take slot 1 only when credits are visible; otherwise they move to slot 0.
			_KeysAmount = (int)temp;

			//If there is no key's label, just return.
			if (null == _KeysLabel)
				return;

			if (_KeysAmount <= 0)
			{
				NGUITools.SetActive(GetAppropriateTransform(_KeysLabel).gameObject, false);
			}
			else
			{
				NGUITools.SetActive(GetAppropriateTransform(_KeysLabel).gameObject, true);
				_KeysLabel.text = _KeysAmount.ToString("#,###");
				//Adjust position
				GetAppropriateTransform(_KeysLabel).localPosition = GroupPositions[GetFirstUnoccupiedIndex(1)];
			}
		}
	}

	public int EggsAmount
	{
		get { return _EggsAmount; }
		private set
		{
			float temp = value * Multiplier;
			_EggsAmount = (int)temp;
			//If there is no egg's sign label, just return.
			if (null == _EggsLabel)
				return;
			if (_EggsAmount <= 0)
			{
				NGUITools.SetActive(GetAppropriateTransform(_EggsLabel).gameObject, false);
			}
			else
			{
				NGUITools.SetActive(GetAppropriateTransform(_EggsLabel).gameObject, true);
				_EggsLabel.text = _EggsAmount.ToString("#,###");
				//Adjust position
				GetAppropriateTransform(_EggsLabel).localPosition = GroupPositions[GetFirstUnoccupiedIndex(2)];
			}
		}
	}

	public int PowerupsAmount
	{
		get { return _PowerupsAmount; }
		private set
		{
			float temp = value * Multiplier;
			_PowerupsAmount = (int)temp;

			//If there is no powerup's label, just return.
			if (null == _PowerupsLabel)
				return;

			if (_PowerupsAmount <= 0)
			{
				NGUITools.SetActive(GetAppropriateTransform(_PowerupsLabel).gameObject, false);
			}
			else
			{
				NGUITools.SetActive(GetAppropriateTransform(_PowerupsLabel).gameObject, true);
				_PowerupsLabel.text = _PowerupsAmount.ToString("#,###");
				//Adjust position
				GetAppropriateTransform(_PowerupsLabel).localPosition = GroupPositions[GetFirstUnoccupiedIndex(3)];
			}
		}
	}

	public float Price
	{
		get { return _Price; }
		private set
		{
			_Price = value;

			// If there is no price label, just return.
			if (null == priceLabel)
				return;

			// A price of 0 or below marks the row free. Otherwise 4.99 shows as "$4.99" and 1234.5
			// as "$1,234.50".
			if (_Price <= 0)
			{
				isFree = true;
				priceLabel.text = "FREE";
			}
			else
			{
				isFree = false;
				priceLabel.text = _Price.ToString("$#,##0.00");
			}
		}
	}

	public bool isFree;
	bool priceLoaded = false;
	bool salePriceLoaded = false;

	void OnPriceLoaded()
	{
		// Whichever of the two load messages arrives second triggers SetupPriceLabels; the first
		// one only sets its flag.
		if (salePriceLoaded)
			SetupPriceLabels();

		priceLoaded = true;
	}

	void OnSalePriceLoaded()
	{
		if (priceLoaded)
			SetupPriceLabels();

		salePriceLoaded = true;
	}

	void SetupPriceLabels()
	{
		if (isFree)
			return;
	}

	public void SetLocked(bool locked)
	{
		if (null != _ButtonToLock)
		{
			_ButtonToLock.isEnabled = !locked;
		}
	}

	public void OnClick()
	{
		Debug.Log("clicked");
		RaiseItemClicked();
	}

	private void RaiseItemClicked()
	{
		EventHandler handler = ItemClicked;
		if (null != handler)
		{
			handler(this, EventArgs.Empty);
		}
	}

	//Allow creditsAmt to be zero.
	public void Setup(float price, int amount, string id)
	{
		Price = price;
		CreditsAmount = amount;
		// The other amounts are zeroed so that groups left over from an earlier bundle are hidden.
		KeysAmount = 0;
		EggsAmount = 0;
		PowerupsAmount = 0;
		this.id = id;

		Repaint();
	}

	public void Setup(float price, int creditsAmt, int keysAmt, int eggsAmt, int powerupsAmt, string id)
	{
		Price = price;
		// Order matters here: each setter reads the amounts set just before it to choose its slot.
		CreditsAmount = creditsAmt;
		KeysAmount = keysAmt;
		EggsAmount = eggsAmt;
		PowerupsAmount = powerupsAmt;
		this.id = id;

		Repaint();
	}

	//Assume label is a child of a child (sprite background).
	private Transform GetAppropriateTransform(UILabel label)
	{
		return label.gameObject.transform.parent.parent;
	}

	//Assume only one thing is visisble. (For now).
	public void Repaint()
	{
		// Only rows without a credits group show the credit total in itemValueLabel. The "#,##0"
		// format means zero shows as "0".
		if (null != itemValueLabel && null == _CreditsLabel)
		{
			itemValueLabel.text = CreditsAmount.ToString("#,##0");
		}
	}

	//Returns an index of the first unoccupied position "for" the desired object (expressed in defaultIndex).
	private int GetFirstUnoccupiedIndex(int defaultIndex)
	{
		// Counts the visible groups that come before the requested one: with credits 0, keys 5 and
		// eggs 3, keys get slot 0 and eggs get slot 1.
		int counter = 0;
		//Start at zero, if credits sign is visible.
		if (CreditsAmount > 0 && 0 < defaultIndex)
		{
			counter++;
		}
		if (KeysAmount > 0 && 1 < defaultIndex)
		{
			counter++;
		}
		if (EggsAmount > 0 && 2 < defaultIndex)
		{
			counter++;
		}
		if (PowerupsAmount > 0 && 3 < defaultIndex)
		{
			counter++;
		}


		return counter;
	}

	//Retrigger Setting every item, but using the modified multiplier values.
	private void RefreshMultiplier()
	{
		// Reassigning each amount runs its setter again with the current Multiplier, which
		// refreshes the labels and slots.
		CreditsAmount = CreditsAmount;
		KeysAmount = KeysAmount;
		EggsAmount = EggsAmount;
		PowerupsAmount = PowerupsAmount;
	}
}
