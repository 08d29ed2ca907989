/*
 * Calls the method named by functionName on this object's components, with no error when none of
 * them has it.
 */
using UnityEngine;

public class ConnectionlessPopupFunctionCall : MonoBehaviour
{

	[SerializeField]
	private string functionName;
	
	public void DoFunctionCall()
	{
		this.gameObject.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}
