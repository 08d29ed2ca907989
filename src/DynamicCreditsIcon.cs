/*
 * Sets the icon's local x from a table of tiers for number sizes and shifts it further left for
 * the total row. ToggleCreditsIcon shows or hides the object.
 */
using UnityEngine;

public class DynamicCreditsIcon : MonoBehaviour {

	private float xPos;
	public bool LoginBonus;
	public bool VipBonus;
	public bool MoreGamesBonus;
	public bool TapBonus;
	public bool Total;

	private float[] xPosTier = {135f, 120f, 95f, 80f, 70f};									//0 - 99, 100 - 999, 1K - 9,999, 10K - 99,999, 100K & over
	private float offsetTotalPos = 165f;

	void Start () {
	
		SetLabelPos();
	}
	
	public void ToggleCreditsIcon(bool isHide)
	{
		// Passing true activates the object.
		NGUITools.SetActive(gameObject, isHide);
	}

	public void SetLabelPos(){
		// labelSize is fixed at 0, so the first tier is always chosen: x is 135, or 135 − 165 =
		// −30 when Total is set.
		int labelSize = 0;
		if(labelSize < 100)
			xPos = xPosTier[0];
		else if(labelSize >= 100 && labelSize < 1000)
			xPos = xPosTier[1];
		else if(labelSize >= 1000 && labelSize < 10000)
			xPos = xPosTier[2];
		else if(labelSize >= 10000 && labelSize < 100000)
			xPos = xPosTier[3];
		else
			xPos = xPosTier[4];
			
		if(Total == true)
			transform.localPosition = new Vector3(xPos - offsetTotalPos, this.transform.localPosition.y, this.transform.localPosition.z);
		else
			transform.localPosition = new Vector3(xPos, this.transform.localPosition.y, this.transform.localPosition.z);		
	}
}
