/*
 * One store package: its id, its type and size (both read from the id), its prices and what it
 * gives. Built from a package of PackagesManager, or empty and filled by the purchase handlers;
 * AddReward adds an amount and lists it for the receipts. The VIP, clubs and scratch-card
 * handlers note here what they added to the purchase.
 */
using System;
using System.Collections.Generic;
using pririto.storage;

public class PurchaseModel
{
	public string Id;
	public Consumable PurchaseType;
	public int DefaultPackage;
	public float SalePrice;
	public float FalsePrice;
	public float TargetSalePrice;
	public bool IsSale;

	public decimal Credits;
	public int Keys;
	public int Eggs;
	public int Powerups;
	public int FreeCards;
	public List<ConsumableAmountPair> EasyAmountsList = new List<ConsumableAmountPair>();

	public int VipLevel;
	public bool VipApplied;
	public int VipContribution;
	public int VipAddedCredits;
	public int VipAddedKeys;
	public int VipAddedEggs;
	public bool ClubsApplied;
	public int ClubsContribution;
	public int ScratchCardAmount;
	public ScratchCardType TypeOfScratchcard = ScratchCardType.NONE;

	public PurchaseModel()
	{
	}

	public PurchaseModel(JsonDictionary package)
	{
		Id = package.getString("id", string.Empty);
		PurchaseType = PurchasesHandler.DeterminePackageType(Id);
		SalePrice = package.getFloat("sale_price", 0f);
		FalsePrice = package.getFloat("regular_price", 0f);
		TargetSalePrice = package.getFloat("highest_purchase", 0f);
		IsSale = package.getBool("on_sale");

		foreach(Consumable reward in new Consumable[] { Consumable.credits, Consumable.keys, Consumable.eggs, Consumable.powerups, Consumable.freecards })
		{
			AddReward(reward.ToString(), package.getInt(reward.ToString(), 0));
		}
	}

	// The size of the package is the digit that ends its id: "..._credits3" is 3.
	public int PurchaseScale
	{
		get
		{
			if(string.IsNullOrEmpty(Id) || !char.IsDigit(Id[Id.Length - 1]))
			{
				return 0;
			}
			return Id[Id.Length - 1] - '0';
		}
	}

	// The amount of the package's own currency.
	public decimal Amount
	{
		get
		{
			switch(PurchaseType)
			{
				case Consumable.keys:
					return Keys;
				case Consumable.eggs:
					return Eggs;
				case Consumable.powerups:
					return Powerups;
				case Consumable.freecards:
					return FreeCards;
				default:
					return Credits;
			}
		}
	}

	public void AddReward(string reward, decimal amount)
	{
		Consumable type = (Consumable)Enum.Parse(typeof(Consumable), reward);
		switch(type)
		{
			case Consumable.credits:
				Credits += amount;
				break;
			case Consumable.keys:
				Keys += (int)amount;
				break;
			case Consumable.eggs:
				Eggs += (int)amount;
				break;
			case Consumable.powerups:
				Powerups += (int)amount;
				break;
			case Consumable.freecards:
				FreeCards += (int)amount;
				break;
		}
		EasyAmountsList.Add(new ConsumableAmountPair(type, amount, PurchaseScale, ReceiptType.PURCHASE));
	}

	public override string ToString()
	{
		return "PurchaseModel " + Id + " (" + PurchaseType + ", $" + SalePrice + ")";
	}
}
