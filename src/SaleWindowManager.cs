/*
 * Opens the limited-time package popup for the "limited" sale type and ignores any other type;
 * Instance builds a new object on every read.
 */
using com.quest.PlayerManagement;
using UnityEngine;

public class SaleWindowManager {
	public static SaleWindowManager Instance{
		get{
			return new SaleWindowManager();
		}
	}

	public void SetSaleAndShow(string type){
		if(type == "limited"){
			ConnectionlessPopupManager.EnableWindow<LimitedTimePackage>(ConnectionlessWindowNames.LimitedTimePackage, true);
		}
	}
}
