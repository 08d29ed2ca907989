/*
 * Popup that deactivates its own game object when Close is called.
 */
using UnityEngine;

public class FacebookInvitePopup : MonoBehaviour
{
    public void Invite()
    {
    }

    // Don't remove me
    public void Close()
    {
        Dequeue();
    }

    private void Dequeue()
    {
        NGUITools.SetActive(gameObject, false);
    }
}
