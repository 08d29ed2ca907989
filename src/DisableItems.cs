/*
 * Deactivates every object in List when its Disable method is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class DisableItems : MonoBehaviour
{
	public List<GameObject> List;
	
	private void Disable()
	{
        foreach (GameObject item in List)
        {
            item.gameObject.SetActive(false);
        }
	}
}
