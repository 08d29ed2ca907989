/*
 * Special-purchase handler that claims every purchase id containing the case-sensitive text
 * "_chest" anywhere in it, and reports "_chest1" as its package id.
 */
using System;
using UnityEngine;

public class ChestHandler : SpecialPurchaseHandler
{
	public ChestHandler()
	{
		
	}
	
	[SerializeField]
	public override string PackageId
	{
		get
		{
			return "_chest1";
		}
	}
	
	public override void HandlePurchase(ref PurchaseModel purchaseID)
	{

	}
	
	public override void HandlePurchaseFailed()
	{
		
	}
	
	public override bool CanHandlePurchase(string id)
	{
		if(id.Contains("_chest")){
			return true;
		}
		
		return false;
	}
}
