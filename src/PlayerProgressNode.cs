/*
 * Shows one of four stage objects on a map node according to its state. SetState never replaces
 * PRESENT; it only redraws the current stages.
 */
using UnityEngine;

public class PlayerProgressNode : MonoBehaviour
{
	public enum NodeState {EMPTY = 0, CURRENT = 1, COMPLETE = 2, PRESENT = 3 };

	public NodeState nodeState;
	private int nodeNum;
	
	/// <summary>
	/// Indexed by state value: 0 empty, 1 current, 2 complete, 3 present.
	/// </summary>
	public GameObject[] stages = new GameObject[4];
	// Use this for initialization
	void Start()
	{

	}
	
	// Update is called once per frame
	void Update()
	{

	}

	public int NodeNumber
	{
		set
		{
			nodeNum = value;
		}
		get
		{
			return nodeNum;
		}
	}

	public void SetState(NodeState state)
	{
		if(nodeState != NodeState.PRESENT)
		{
			nodeState = state;
		}
		ChangeStages(nodeState);

	}

	// Private methods

	private void ChangeStages(NodeState state)
	{
		// Turns on only the stage that matches the state and deactivates every other stage through
		// NGUITools.
		GameObject nodeStage = GetNodeFromState(state);
		
		for(int i = 0; i < stages.Length; i++)
		{
			if(nodeStage == stages[i])
				NGUITools.SetActive(stages[i], true);
			else
				NGUITools.SetActive(stages[i], false);
		}
	}

	private GameObject GetNodeFromState(NodeState state)
	{
		GameObject stage = null;
		switch(state)
		{
		case NodeState.EMPTY:
			stage = stages[0];
			break;
		case NodeState.CURRENT:
			stage = stages[1];
			break;
		case NodeState.COMPLETE:
			stage = stages[2];
			break;
		case NodeState.PRESENT:
			stage = stages[3];
			break;
		}
		
		return stage;
	}
}
