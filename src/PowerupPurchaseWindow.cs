/*
 * Lists the powerup packages whenever the window is enabled. Each entry of the powerups package
 * list fills one PurchasePowerup slot with quantity, sale price and product id, and a slot's click
 * closes this window through CloseWindow.
 */
using UnityEngine;
using pririto.storage;
using System.Collections.Generic;
using System.Collections;

public class PowerupPurchaseWindow : MonoBehaviour {
	[SerializeField]
	private string pricesFormatter = "##,#0.00"; // this is a formatter for purchase
	[SerializeField]
	private PurchasePowerup[] objectReferences = new PurchasePowerup[3];
	
	public void CloseWindow() {
		NGUITools.SetActive(gameObject,false);
	}
	
	void OnEnable() {
		Repaint();
	}
	
	void Repaint() {
			IList list = PackagesManager.GetPackages("powerups");
			
			// Package i goes to slot i, so the list may not hold more entries than
			// objectReferences. A missing price falls back to 1.99 and a missing id to an empty
			// string.
			for(int i = 0; i < list.Count; i++)
			{
				JsonDictionary dic = list[i] as JsonDictionary;
				
				int quantity = dic.getInt("powerups", 0);
				float price = dic.getFloat("sale_price", 1.99f);
				string productId = dic.getString("id", string.Empty);
				
				objectReferences[i].Setup(quantity, price, productId, pricesFormatter, this);
			}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
