/*
 * Drives a list of map nodes and a character marker from playerProgressLevel. Refresh numbers the
 * nodes from startLevel upward and then sets each node's state relative to that level. SetCharPos
 * and MoveCharInMapOnce place or tween the character at a node's position plus offsetCharPos, and
 * SetCharPos limits it by the "standard" location's active step target. ShowPresent swaps the last
 * node for a present object when that node is in the PRESENT state.
 */
using UnityEngine;
using System.Collections.Generic;

/* INSTRUCTIONS:
 *  Use Refresh() to update the nodes
 *  
 *  SetCharPos(GameObject) sets GameObject local position to the Game node running (Using playerProgressLevel)
 *  */

public class PlayerProgressMap : MonoBehaviour
{	
	public List<PlayerProgressNode> mapNodes = new List<PlayerProgressNode>();
	

	
	public Vector3 charStartPos;
	public Vector3 offsetCharPos;
	
	[HideInInspector]
	public int playerProgressLevel;

	private int startLevel = 1;
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{

	}
	
	public void Refresh()
	{
		SetNodeNumbers();
		
		SetCurrentNode(playerProgressLevel);
	}
	
	/// <summary>
	/// NodeNumber must already be set by Refresh. With 5 nodes and startLevel 1: level 0 clears the
	/// map, and level 5 or more completes and hides every node, so the last node's number counts as
	/// finished. Level 3 marks nodes 1–2 complete, node 3 current and nodes 4–5 empty.
	/// </summary>
	public void SetCurrentNode(int level)
	{
		if(level < startLevel)
		{
			ClearMap();
			return;
		}
		if(level >= startLevel + mapNodes.Count-1)
		{
			CompleteMap();
			return;
		}
		

		for(int i = 0; i < mapNodes.Count; i++)
		{
			mapNodes[i].gameObject.SetActive(true);
			
			if(mapNodes[i].NodeNumber < level)
			{
				mapNodes[i].SetState(PlayerProgressNode.NodeState.COMPLETE);
			}
			else if(mapNodes[i].NodeNumber == level)
			{
				mapNodes[i].SetState(PlayerProgressNode.NodeState.CURRENT);
			}
			else
			{
				mapNodes[i].SetState(PlayerProgressNode.NodeState.EMPTY);
			}
		}
	}

	/// <summary>
	/// Leaves each node's active flag unchanged.
	/// </summary>
	void ClearMap()
	{
		for(int i = 0; i < mapNodes.Count; i++)
		{
			mapNodes[i].SetState(PlayerProgressNode.NodeState.EMPTY);
		}
	}

	void CompleteMap()
	{
		for(int i = 0; i < mapNodes.Count; i++)
		{
			mapNodes[i].gameObject.SetActive(false);
			mapNodes[i].SetState(PlayerProgressNode.NodeState.COMPLETE);
		}
	}

	/// <summary>
	/// Level 0 or below uses the start position. A level above the active card's target logs an
	/// error and uses the node at index target−1. Otherwise it uses node level−1.
	/// </summary>
	public void SetCharPos(GameObject charNode)
	{
		if(playerProgressLevel <= 0)
		{
			charNode.transform.localPosition = charStartPos;
		}
		else
		{

			if(playerProgressLevel > PlayerProgress.getLocationProgress("standard").getCurrentLocationSteps())
			{
				Debug.LogError("Char position out of range at location "+ PlayerProgress.getLocationProgress("standard").getCurrentLocationName() +" with index of "+ playerProgressLevel);
				charNode.transform.localPosition = mapNodes[PlayerProgress.getLocationProgress("standard").getCurrentLocationSteps()-1].gameObject.transform.localPosition + offsetCharPos;
			}
			else
			{
				charNode.transform.localPosition = mapNodes[playerProgressLevel - 1].gameObject.transform.localPosition + offsetCharPos;
			}
		}	
	}

	/// <summary>
	/// Tweens one node forward, from node level−1 (or the start) to node level. It needs
	/// playerProgressLevel to be below mapNodes.Count.
	/// </summary>
	public void MoveCharInMapOnce(TweenPosition tp)
	{
		if(playerProgressLevel <= 0)
		{
			tp.from = charStartPos;
		}
		else
		{
			tp.from = mapNodes[playerProgressLevel - 1].gameObject.transform.localPosition + offsetCharPos;
		}

		tp.to = mapNodes[playerProgressLevel].gameObject.transform.localPosition + offsetCharPos;
		
		tp.Reset();
		tp.enabled = true;
		tp.Play(true);
	}

	public void ShowPresent(GameObject present, TweenPosition presentTP)
	{
		// Acts only when the last node is in the PRESENT state. The present takes that node's
		// position and the scale of its stages[3] object, which is its PRESENT stage.
		if(mapNodes[mapNodes.Count -1].nodeState != PlayerProgressNode.NodeState.PRESENT)
			return;

		presentTP.transform.localPosition = mapNodes[mapNodes.Count - 1].gameObject.transform.localPosition;
		presentTP.transform.localScale = mapNodes[mapNodes.Count - 1].stages[3].transform.localScale;
		presentTP.from = mapNodes[mapNodes.Count - 1].gameObject.transform.localPosition;

		present.SetActive(true);
		mapNodes[mapNodes.Count - 1].gameObject.SetActive(false);
	}

	private void SetNodeNumbers()
	{
		for(int i = 0; i < mapNodes.Count; i++)
		{
			mapNodes[i].NodeNumber = startLevel + i;
		}
	}
}
