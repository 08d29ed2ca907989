/*
 * Opens the Helpshift FAQ view through HelpshiftPlugin when this object gets an NGUI click.
 */
using UnityEngine;

public class ButtonOpenFAQs : MonoBehaviour
{
	#region MonoBehaviour
    void OnClick()
    {
		HelpshiftPlugin.Instance.ShowFAQs();
    }
	#endregion
}
