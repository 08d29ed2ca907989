/*
 * Base for behaviours that set themselves up on Awake and again once the game's data is ready
 * (the OnDataReady notification).
 */
using UnityEngine;

public class OnDataReadySubscriber : MonoBehaviour
{
	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		DoAwake();
	}

	void OnDataReady()
	{
		DoOnDataReady();
	}

	protected virtual void DoAwake()
	{
	}

	protected virtual void DoOnDataReady()
	{
	}
}
