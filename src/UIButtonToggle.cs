/*
 * Flips the target between shown and hidden on each click. The state field stores the assumed
 * current visibility, so with the default true the first click hides the target.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Toggle")]
public class UIButtonToggle : MonoBehaviour
{
	public GameObject target;
	public bool state = true;
	
	void OnClick ()
	{
		if (state) {
			NGUITools.SetActive(target, false);
			state = false;
		} else if (!state) {
			NGUITools.SetActive(target, true);
			state = true;
		}
	}
}
