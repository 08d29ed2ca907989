/*
 * Registers OnTabButtonClicked as the NGUI click listener on the GameObject of each tab checkbox
 * when Start runs.
 */
using UnityEngine;

public class TabsPanel : MonoBehaviour
{
	public UICheckbox[] tabsButtons;
	
	public void Start()
	{
		for(int i=0; i < tabsButtons.Length; i++)
		{
			UIEventListener.Get(tabsButtons[i].gameObject).onClick += this.OnTabButtonClicked;
		}    
	}
	
	private void OnTabButtonClicked(GameObject sender)
	{
		
	} 
}
