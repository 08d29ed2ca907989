/*
 * Holds a Consumable key with a decimal amount, plus a scale (default 1) and a receipt type.
 */
using System;
using UnityEngine;

[Serializable]
public class ConsumableAmountPair : SerializableKeyValuePair<Consumable,decimal>
{
    public ReceiptType ReceiptType;
    public int Scale = 1;

	/// <summary>
	/// Two-argument calls bind here rather than to the optional-parameter overload, so ReceiptType
	/// keeps its default value.
	/// </summary>
	public ConsumableAmountPair (Consumable key, decimal value) 
	{
		this.Key = key;
		this.Value = value;
	}

    public ConsumableAmountPair(Consumable key, decimal value, int scale = 1, ReceiptType receiptType = ReceiptType.OTHER)
    {
        this.Key = key;
        this.Value = value;
        Scale = scale;
        this.ReceiptType = receiptType;
    }
}
