/*
 * Component whose enable and disable handlers have empty bodies, so it takes no action.
 */
using UnityEngine;

public class OnEnableShowGooglePlusOne : MonoBehaviour
{
	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}
}
