/*
 * Base of the popup window queues (WindowsManager, OtherWindowsManager): Instance is the one the
 * scene holds.
 */
using UnityEngine;

public abstract class AbstractWindowsManager : MonoSingleton<AbstractWindowsManager>
{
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
