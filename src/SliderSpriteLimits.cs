/*
 * Scales a sprite along the slider's axis so its length follows the slider value linearly between
 * a minimum and a maximum. The slider's value change event drives the scaling: horizontal sliders
 * set the x scale and all other directions set y. Per-game limits replace the defaults when
 * enabled and an index is chosen.
 */
using UnityEngine;

[RequireComponent(typeof(UISlider))]
public class SliderSpriteLimits : MonoBehaviour {
	public UISprite sprite;
	[Header("Note: X/Y = Min/Max")]
	public Vector2 limits = new Vector2(0f, 1f);
	
	public bool applyOnlyOnSpecificGames;
	public SpecificGameSettings[] specificSettings;
	
	private UISlider slider;
	/// <summary>
	/// Index into specificSettings; at -1 the default limits apply.
	/// </summary>
	private int gameSpecific = -1;
	
	[System.Serializable]
	public class SpecificGameSettings {
		public Vector2 limits = new Vector2(0f, 1f);
	}
	
	void Awake ()
	{
		// Cache slider
		slider = GetComponent<UISlider>();
		slider.onValueChange += OnSliderValueChange;
	}
	
	/// <summary>
	/// Maps 0 to 1 onto min to max: with limits (0.2, 1), p = 0.5 gives 0.5 * 0.8 + 0.2 = 0.6.
	/// </summary>
	private float SpriteLengthFromPercent (float p)
	{
		if (applyOnlyOnSpecificGames && gameSpecific > -1)
			return p * (specificSettings[gameSpecific].limits.y - specificSettings[gameSpecific].limits.x) + specificSettings[gameSpecific].limits.x;
		return p * (limits.y - limits.x) + limits.x;
	}
	
	/// <summary>
	/// Inverse of the map above: with limits (0.2, 1), a scale of 0.6 gives 0.5; equal min and max
	/// divide by zero.
	/// </summary>
	private float SpriteLenghtFromValue (float s)
	{
		if (applyOnlyOnSpecificGames && gameSpecific > -1)
			return (s - specificSettings[gameSpecific].limits.x) / (specificSettings[gameSpecific].limits.y - specificSettings[gameSpecific].limits.x);
		return (s - limits.x) / (limits.y - limits.x);
	}
	
	private void OnSliderValueChange (float p)
	{
		Vector3 ls = sprite.transform.localScale;
		ls.x = slider.direction == UISlider.Direction.Horizontal ? SpriteLengthFromPercent(p) : ls.x;
		ls.y = slider.direction == UISlider.Direction.Horizontal ? ls.y : SpriteLengthFromPercent(p);
		sprite.transform.localScale = ls;
	}
	
	private void OnDestroy ()
	{
		// Unsubscribing stops the slider from calling into this component after it is destroyed.
		slider.onValueChange -= OnSliderValueChange;
	}
}
