/*
 * Turns local notifications on or off through LocalNotificationsPlugin when NotifyOn or NotifyOff
 * is called. NotificationType.None calls the plural EnableNotifications and DisableNotifications;
 * any other value calls the per-type methods with PushType.
 */
using UnityEngine;
using pririto.plugins;

public class PushNotifier : MonoBehaviour
{
    [SerializeField] public NotificationType PushType;
    
    public void NotifyOn()
    {
        Debug.Log ("NOTIFY " + PushType + " TURNED ON");
        // The same None check in NotifyOff keeps the on and off paths symmetric for a given
        // PushType.
        if (PushType == NotificationType.None)
        {
            LocalNotificationsPlugin.EnableNotifications();
        }
        else
        {
            LocalNotificationsPlugin.EnableNotification(PushType);
        }
    }

    public void NotifyOff()
    {
        Debug.Log ("NOTIFY " + PushType + " TURNED OFF");
        if (PushType == NotificationType.None)
        {
            LocalNotificationsPlugin.DisableNotifications();
        }
        else
        {
            LocalNotificationsPlugin.DisableNotification(PushType);
        }
    }
}
