/*
 * Sends a configured method call to eventReceiver through SendMessage, either on click when
 * fireViaOnClick is set or whenever Fire is called. argumentValue goes out as a float, an int, a
 * string or no argument, depending on the flags.
 */
using System;
using UnityEngine;

public class GenericMessageScript : MonoBehaviour
{
	/// <summary>
	/// Object to receive the event via SendMessage.
	/// </summary>

	[SerializeField] private GameObject eventReceiver;

	[SerializeField] private string argumentValue;

	[SerializeField] private bool argumentIsInt;

	[SerializeField] private bool argumentIsFloat;

	[SerializeField] private bool fireViaOnClick;

	[SerializeField] private SendMessageOptions messageOptions = SendMessageOptions.DontRequireReceiver;
	
	[SerializeField] private string methodName = string.Empty;

	private int iparse = -1;

	private float fparse;

	private void OnClick()
	{
		if (fireViaOnClick)
		{
			Fire();
		}
	}

	public void Fire()
	{
		if (argumentIsFloat)
		{
			// TryParse leaves 0 in fparse when the text does not parse, and that 0 is still sent.
			float.TryParse(argumentValue, out fparse);
			Debug.Log(fparse);
			eventReceiver.SendMessage(methodName, fparse, messageOptions);
		}
		
		// If both flags are set, the receiver gets two calls, first with the float and then with
		// the int.
		if (argumentIsInt)
		{
			int.TryParse(argumentValue, out iparse);
			Debug.Log(iparse);
			eventReceiver.SendMessage(methodName, iparse, messageOptions);

		}

		if (!argumentIsFloat && !argumentIsInt)
		{
			if (string.IsNullOrEmpty(argumentValue))
			{
				eventReceiver.SendMessage(methodName, messageOptions);
			}
			else
			{
				eventReceiver.SendMessage(methodName, argumentValue, messageOptions);
			}
		}
	}
}
