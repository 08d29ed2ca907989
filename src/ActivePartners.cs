/*
 * Copies this object's active state onto partners: enable and disable choose which changes pass
 * on, useOppositeStates inverts them, and null slots are skipped.
 */
using UnityEngine;

public class ActivePartners : MonoBehaviour
{
	public bool enable = true;
	public bool disable = true;
	public bool useOppositeStates = false;
	public GameObject[] partners = new GameObject[0];
	
	void OnEnable()
	{
		if (enable)
			ActivatePartners(true);
	}
	
	void OnDisable()
	{
		if (disable)
			ActivatePartners(false);
	}
	
	private void ActivatePartners(bool isActive)
	{
		if (partners.Length > 0)
		{
			for (int i = 0; i < partners.Length; i++)
			{
				if (partners[i] != null)
				{
					partners[i].SetActive(useOppositeStates == true ? !isActive : isActive);
				}
			}
		}
	}
}
