/*
 * One purchase slot: Setup stores a package's quantity, price and id and repaints, and a click
 * starts that purchase and closes the owning window.
 */
using UnityEngine;

public class PurchasePowerup : MonoBehaviour {
	[SerializeField]
	private UILabel quantityLabel;
	[SerializeField]
	private UILabel priceLabel;
	
	[SerializeField]
	private PowerupPurchaseWindow parentRef;
	
	private int quantity;
	private string id;
	private float price;
	private string pricesFormatter;
	public void Setup (int quantity, float price, string id, string pricesFormater, PowerupPurchaseWindow parentRef) {
		// A reference already set in the inspector is kept; the passed one only fills an empty
		// field.
		if(null == this.parentRef) {
			this.parentRef = parentRef;
		}
		this.quantity = quantity;
		this.price = price;
		this.id = id;
		this.pricesFormatter = pricesFormater;
		Repaint();
	}
	
	void Repaint() {
		quantityLabel.text = quantity.ToString();
		// E.g. 1.99 with "##,#0.00" shows "$1.99".
		priceLabel.text = "$" + price.ToString(pricesFormatter);
	}
	
	void OnClick() {
		App.Purchases.Purchase(id);
		parentRef.CloseWindow();
	}
}
