using UnityEngine;

[ExecuteInEditMode]
public class InstaBackground : MonoBehaviour
{

	[HideInInspector]
	public GameObject backgroundInstance = null;

	void Awake()
	{
		if (null != backgroundInstance)
		{
			return;
		}
		
		GameObject myPrefabResource = Resources.Load("prefabs/InstaBackgroundPrefab") as GameObject;
		backgroundInstance = NGUITools.AddChild(this.gameObject, myPrefabResource);
		// I'd like to put it behind the other stuff but it needs more depth. Does not serialize, so it must be set at runtime.
		Vector3 pos = backgroundInstance.transform.localPosition;
		Vector3 newPos = pos + new Vector3(0, 0, 50);
		backgroundInstance.transform.localPosition = newPos;
	}
}
