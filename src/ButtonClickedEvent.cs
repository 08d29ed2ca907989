/*
 * Exposes a click event that other code raises through RaiseClicked, with this component as the
 * sender.
 */
using System;
using UnityEngine;

public class ButtonClickedEvent : MonoBehaviour
{
    public event EventHandler ButtonClicked;

    public void RaiseClicked ()
    {
        var handler = ButtonClicked;
        if (handler != null)
        {
            handler (this, EventArgs.Empty);
        }
    }
}
