/*
 * Deactivates its own GameObject in Awake or Start, chosen by an exact match on doWhen. Any other
 * string leaves the object active.
 */
using UnityEngine;

public class DisableOnAwake : MonoBehaviour
{
	private bool onStart = false;
	[PopupAttribute(new object[] {"On Start()", "On Awake()" })]
	[SerializeField]
	private string doWhen = "On Awake()";

	private void Awake()
	{
		if(this.doWhen == "On Awake()")
		{
			NGUITools.SetActive(this.gameObject, false);
		}
	}

	private void Start()
	{
		if(this.doWhen == "On Start()")
		{
			NGUITools.SetActive(this.gameObject, false);
		}
	}
}
