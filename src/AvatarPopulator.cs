/*
 * Fills a grid with one selectable slot per avatar once AvatarManager reports it is ready. Update
 * polls until then and runs LoadAvatars a single time, overriding displayAmount with the avatar
 * count.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarPopulator : MonoBehaviour 
{
	public UIGrid grid;
	public GameObject prefab;
	public List<AvatarSlot> avatarSlots;
	public GameObject editProfile;
	public int displayAmount = 10;
	
	bool isInit;
	
	void Update()
	{
		if(AvatarManager.Instance != null && AvatarManager.Instance.IsReady && !isInit)
		{
			isInit = true;
			displayAmount = AvatarManager.Instance.AvatarList.Count;
			LoadAvatars();
		}
	}
	
	public void LoadAvatars()
	{
		Debug.Log("LOADING AVATARS");
		
		for(int i=0; i<displayAmount; i++)
		{
			GameObject g = NGUITools.AddChild(gameObject, prefab);
			NGUITools.SetActive(g, true);
			g.transform.localScale = prefab.transform.localScale;
			
			AvatarSlot AS = g.GetComponentInChildren<AvatarSlot>();
			AS.SetAvatarSprite(AvatarManager.Instance.GetSpriteFromIndex(i), false);
			AS.editProfilePanel = editProfile;
			avatarSlots.Add(AS);
		}
			
		// Called once after all children are added, so the grid lays them out together.
		grid.Reposition();
	}
}
