/*
 * Each time the object is enabled on Android (which Kindle runs too), every Android or Kindle entry
 * in the list sets it active or inactive to match setToValue; iOS and desktop entries do nothing.
 */
using UnityEngine;

/// <summary>
/// This script lets us disable/enable objects on specific platforms.
/// </summary>
public class DisableObjectOnPlatform : MonoBehaviour
{
	public enum Platform
	{
		IOS,
		KINDLE,
		ANDROID,
		DESKTOP
	}

	public Platform[] platformsToDisable;
	public bool setToValue;

	// Use this for initialization
	private void Start()
	{
	}

	private void OnEnable()
	{
		if (Application.platform != RuntimePlatform.Android)
			return;

		// Only the list entries decide; a repeated Android or Kindle entry just repeats the same
		// call.
		foreach (Platform platform in this.platformsToDisable)
		{
			switch (platform)
			{
				case Platform.IOS:
					break;
				case Platform.ANDROID:
					NGUITools.SetActive(this.gameObject, setToValue);
					break;

				case Platform.KINDLE:
					NGUITools.SetActive(this.gameObject, setToValue);
					break;

				case Platform.DESKTOP:
					break;
			}
		}
	}

	// Update is called once per frame
	private void Update()
	{
	}
}
