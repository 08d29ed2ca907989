/*
 * Shows the button only while the plugin's available task is the login task, rechecking on enable
 * and on pause or resume, and runs that task on click.
 */
using UnityEngine;
using pririto.plugins;

public class ConnectToFacebook : MonoBehaviour
{
    private void OnEnable()
    {
        DisableButton();
    }

    private void OnApplicationPause(bool pause)
    {
        DisableButton();
    }

	private void OnClick()
	{
        if (FacebookPlugin.AvailableTask == "task_login") FacebookPlugin.PerformTask();
    }

    private void DisableButton()
    {
        if (FacebookPlugin.AvailableTask != "task_login") NGUITools.SetActive(this.gameObject, false);
    }
}
