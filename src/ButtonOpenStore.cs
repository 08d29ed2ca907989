/*
 * A store button that opens the buy window for its category and logs the press. Spin notifications
 * disable it while a spin runs, and static helpers toggle every such button at once.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UIButton))]
public class ButtonOpenStore : MonoBehaviour
{
	public Consumable category;
	public UISavedLayoutType layout;

	// Cache components for performance. Recommended by NGUI.
	private UIButton _button;
	public UIButton button
	{
		get
		{
			if (!_button) _button = gameObject.GetComponent<UIButton>();
			return _button;
		}
	}

	void Awake()
	{
		// ExecuteInEditMode makes Awake run in the editor too, so observers are added only in play
		// mode.
		if (Application.isPlaying)
		{
			NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinStarted");
			NotificationCenter.DefaultCenter.AddObserver(this, "OnSpinEnded");
		}
	}

	void OnClick()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;

		StoreController.GetInstance().ShowBuyWindow(category, "none");

		// Log buy button press
		App.Tracker.track (Events.BUY_BUTTON);
	}

	void OnSpinStarted()
	{
		button.isEnabled = false;
	}

	void OnSpinEnded()
	{
		button.isEnabled = true;
	}

	public static void DisableAll()
	{
		SetActiveAll(false);
	}

	public static void EnableAll()
	{
		SetActiveAll(true);
	}

	private static void SetActiveAll(bool state)
	{
		// FindObjectsOfType returns only active loaded objects, so inactive buttons keep their
		// current state.
		ButtonOpenStore[] allButtonOpenStore = (ButtonOpenStore[])FindObjectsOfType(typeof(ButtonOpenStore));
		foreach (ButtonOpenStore bos in allButtonOpenStore)
		{
			if (bos.button != null)
			{
				bos.button.isEnabled = state;
			}
			else
			{
				Debug.LogError("No UIButton found on object " + bos.gameObject.name);
			}
		}
	}
}
