/*
 * Base of the popup window queues (WindowsManager, OtherWindowsManager): Instance is the one the
 * scene holds.
 */
using UnityEngine;

public abstract class AbstractWindowsManager : MonoBehaviour
{
	private static AbstractWindowsManager _instance;

	public static AbstractWindowsManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(AbstractWindowsManager)) as AbstractWindowsManager;
			}
			return _instance;
		}
	}

	public virtual void AddToQueue(GameObject window)
	{
	}

	public virtual void AddToQueue(GameObject window, int priority)
	{
	}

	public virtual void RemoveFromQueue(GameObject window)
	{
	}

	public virtual void ClearQueueAndDisableCurrentWindow()
	{
	}

	public abstract int DebugGetActiveWindowsCount();
	public abstract int DebugGetQueuedWindowsCount();
	public abstract string DebugGetCurrentWindowName();
	public abstract string DebugGetQueuedWindowsList();
}
