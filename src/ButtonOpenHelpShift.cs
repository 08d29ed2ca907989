/*
 * On an NGUI click, marks the running Solitaire instance, if any, as having gone to support, then
 * opens the Helpshift support view.
 */
using UnityEngine;

public class ButtonOpenHelpShift : MonoBehaviour
{
	#region MonoBehaviour
    void OnClick()
    {
        // With no Solitaire instance the flag is skipped, but support still opens.
        if (Solitaire.Instance != null)
        {
            Solitaire.Instance.playerWentToHelpshift = true;
        }

        HelpshiftPlugin.Instance.ShowSupport();
    }
	#endregion
}
