/*
 * Base class for store item previews: subclasses override the preset effect and the collected
 * reaction. The panel property finds the owning UIPanel on this object or its parents.
 */
using UnityEngine;

public class ItemView : MonoBehaviour
{
	[HideInInspector]
	private UIPanel _panel;

	public UIPanel panel
	{
		get
		{
			// Looked up again on every read rather than cached.
			_panel = gameObject.GetComponent<UIPanel>();
			if (_panel == null)
			{
				_panel = NGUITools.FindInParents<UIPanel>(gameObject);
				if (_panel == null)
				{
					Debug.LogError("Could not find ItemView " + gameObject.name + "'s panel!");
				}
			}
			
			return _panel;
		}
	}

	void Awake()
	{

	}

	public virtual void PlayPresetEffect(int packageNumber)
	{
	}

	public virtual void PlayerCollected()
	{

	}

	public class SendCollectedEvent
	{
		public GameObject target;
		public string functionName = "PlayerCollected";
	}
}
