using UnityEngine;

public class UIPrizePlate : MonoBehaviour
{
	public UILabel rankLabel;
	public UILabel amountLabel;
	
	public void SetParams(string rankRange, int amount)
	{
		rankLabel.text = rankRange; // Set reward label with rank rule
		amountLabel.text = amount.ToString(); // Set reward label with reward amount
	}
}
