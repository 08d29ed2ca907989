using UnityEngine;

public class DeactivateParentWhenAllChildrenAreInactive : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		int childrenActive = 0;
		for(int i=0;i<transform.GetChildCount();i++)
		{
			if(transform.GetChild(i).gameObject.activeSelf)
			{
				childrenActive++;
			}
		}
		
		if(childrenActive==0)
		{
			NGUITools.SetActive(transform.parent.gameObject ,false);
		}
	
	}
}
