/*
 * A simple purchase row. Setup stores the amount, price and product id and repaints the labels,
 * and a click hands the id to the supplied callback.
 */
using UnityEngine;
using System;

public class PurchaseItem : MonoBehaviour
{
	public UILabel amountLabel;
	public UILabel priceLabel;

	private int amount;
	private float price;
	private string id;

	private Action<string> clickCallback;

	// Use this for initialization
	void Start()
	{

	}

	public void Setup(float price, int amount, string id, Action<string> clickCallback)
	{
		this.price = price;
		this.amount = amount;
		this.id = id;
		this.clickCallback = clickCallback;

		Repaint();
	}

	void OnClick()
	{
		Debug.Log("Clicked");
		
		if (clickCallback != null)
		{
			clickCallback(id);
		}
	}

	void Repaint()
	{
		amountLabel.text = amount.ToString("##,##0");
		// Default float formatting uses no fixed decimals, so 5 shows as "$5".
		priceLabel.text = "$" + price;
	}
}
