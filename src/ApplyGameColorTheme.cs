/*
 * Recolours the UI component on its GameObject from the current game's GameColorTheme.
 * ApplyColorTheme is the entry point, and Awake calls it; because of ExecuteInEditMode this also
 * happens in the editor. A UILabel takes colours, effect and font size from a TextColorSetting and
 * then stops. Otherwise a UIWidget is tinted and may get a themed sliced sprite and overlay border
 * layout, and a UIButton's state colours are set. applyColor picks the theme slot, and
 * gradientColor adds a second colour when it is not None.
 */
using UnityEngine;

// This component is intended to trigger color scheme for an object,
// per game.  Every object in the game that may benefit from a
// color scheme change with each game skin should include this script.

// This script is intentionally ExecuteInEditMode so we can see changes
// while back while in the editor.
[ExecuteInEditMode]
public class ApplyGameColorTheme : MonoBehaviour {


	/// <summary>
	/// The getter re-reads the static GameColorTheme.currentGameColorTheme every time and
	/// overwrites the cached field, so a value set through the setter lasts only until the next
	/// read.
	/// </summary>
	public GameColorTheme CurrentTheme
	{
		get
		{
			currentTheme = GameColorTheme.currentGameColorTheme;
			return currentTheme;
		}
		set
		{
			currentTheme = value;
		}
	}	


	/// <summary>
	/// Awake runs once per load, and in edit mode too. After that, themes change only when
	/// something calls ApplyColorTheme again.
	/// </summary>
	void Awake () {
		ApplyColorTheme();
	}


	/// <summary>
	/// None makes ApplyColorTheme return before touching anything.
	/// </summary>
	[Tooltip("Apply this color to widgets and text on this GameObject")]
	public GameColorTheme.GameColorThemeSettings applyColor;
	[Tooltip("Use the alpha that is already defined on the sprite or widget, ignore the alpha defined in the color theme")]
	public bool preserveAlpha;
	[Tooltip("If unchecked, will get max font size from text settings rather than what is on the label")]
	public bool preserveMaxFontSize;
	[Tooltip("Sets the sprite to the appropriate sprite (button, window) when possible")]
	public bool setSprite;

	/// <summary>
	/// Scales only RGB of the primary colour; for example (0.4, 0.6, 0.8) times 1.5 gives (0.6,
	/// 0.9, 1.2), and nothing here clamps the result.
	/// </summary>
	[Tooltip("Multiply the color by this value, use this to get a brighter or darker shader of the color")]
	public float colorMultiply = 1;
	/// <summary>
	/// Any value other than None turns on gradients, with this slot as the second colour.
	/// </summary>
	[Tooltip("Use a secondary color and apply as a gradient. Set to None to disable gradients (default)")]
	public GameColorTheme.GameColorThemeSettings gradientColor;
	public UIWidget.E_Direction gradientDirection = UIWidget.E_Direction.Horizontal;
	[Tooltip("Multiply the gradient color by this value, use this to get a brighter or darker shader of the gradient")]
	public float gradientColorMultiply = 1;

	/// <summary>
	/// Holds the last sprite name assigned, so a repeated apply with the same name skips the
	/// spriteName write.
	/// </summary>
	private string lastSpriteUsed = string.Empty;

	public void ApplyColorTheme() {
		if (!enabled)
			return;

		// Reading CurrentTheme here also refreshes the currentTheme field that the rest of this
		// method uses directly, so this check must stay first.
		if( CurrentTheme == null ) {
			Debug.LogWarning("No current color theme for " + gameObject.name + " in game " + App.Config.gamePathName);
			return;
		}
		if( applyColor == GameColorTheme.GameColorThemeSettings.None )
			return;
		
		// If the secondary color is not set to none then gradients are enabled, otherwise
		// gradients are disabled
		bool applyGradients = (gradientColor == GameColorTheme.GameColorThemeSettings.None) ? false : true;
		
		// Labels are handled on their own and the method returns after this block, so a label
		// never reaches the widget or button steps.
		UILabel label = gameObject.GetComponent<UILabel>();
		if( label != null ) {
			GameColorTheme.TextColorSetting textSetting = currentTheme.GetTextColorSetting(applyColor);
			if (textSetting != null)

			{
				Color primaryColor = textSetting.color;
				// Alpha is either kept from the label or taken from the theme, and colorMultiply
				// never scales it.
				primaryColor = new Color(primaryColor.r * colorMultiply, primaryColor.g * colorMultiply, primaryColor.b * colorMultiply, (preserveAlpha) ? label.alpha : primaryColor.a);

				label.color = primaryColor;
				// Multiplying a Color by a float scales all four channels, alpha included: the
				// default (0.25, 0.25, 0.25, 0.25) times 2 becomes 0.5 in each.
				label.effectColor = textSetting.effectColor * colorMultiply;
				label.effectDistance = textSetting.effectDistance;
				label.effectStyle = textSetting.effect;

				if (!preserveMaxFontSize)
				{
					label.maxFontSize = textSetting.maxFontScale;
				}
				
				if (applyGradients)
				{
					label.BeGradient = UIWidget.E_Check.Yes;
					// With the default argument this returns the text colour, not the effect
					// colour, of the gradient slot's text setting.
					Color secondaryColor = currentTheme.GetTextEffectColor(gradientColor);
					
					secondaryColor = new Color(secondaryColor.r * gradientColorMultiply, secondaryColor.g * gradientColorMultiply, secondaryColor.b * gradientColorMultiply, (preserveAlpha) ? label.alpha : secondaryColor.a);
					
					// For gradients, color01 receives the primary colour and color is then
					// overwritten with the secondary.
					label.color01 = primaryColor; //current
					label.color = secondaryColor; //gradient
				}
			}

			return;
		}	

		UIWidget widget = gameObject.GetComponent<UIWidget>();
		
		if( widget != null ) {
			Color primaryColor = currentTheme.GetColor(applyColor);
			primaryColor = new Color(primaryColor.r * colorMultiply, primaryColor.g * colorMultiply, primaryColor.b * colorMultiply, (preserveAlpha) ? widget.alpha : primaryColor.a);

			if (!applyGradients)
			{
				widget.color = primaryColor;
			}
			else
			{
				// Applying Gradients
				widget.BeGradient = UIWidget.E_Check.Yes;
				Color secondaryColor = currentTheme.GetColor(gradientColor);
				secondaryColor = new Color(secondaryColor.r * gradientColorMultiply, secondaryColor.g * gradientColorMultiply, secondaryColor.b * gradientColorMultiply, (preserveAlpha) ? widget.alpha : secondaryColor.a);

				widget.color01 = primaryColor; //current
				widget.color = secondaryColor; //gradient
			}

			// Used to change spites for sliced sprites 
			// Done to change size for overlays to fit buttons and windows
			if (setSprite)
			{
				string spriteName = string.Empty;
				GameColorTheme.BorderSettings borderSettings = null;
				bool showOverlay = true;

				// Slots without a case leave spriteName empty, which skips the sprite assignment
				// below.
				switch (applyColor)
				{
					case GameColorTheme.GameColorThemeSettings.ButtonDefault:
						spriteName = currentTheme.buttonSpriteName;
						break;
					case GameColorTheme.GameColorThemeSettings.ButtonImportant:
						spriteName = currentTheme.buttonSpriteName;
						break;
					case GameColorTheme.GameColorThemeSettings.ButtonSecondary:
						spriteName = currentTheme.buttonSpriteName;
						break;
					case GameColorTheme.GameColorThemeSettings.Trough:
						spriteName = currentTheme.windowSpriteName;
						break;
					case GameColorTheme.GameColorThemeSettings.Window:
						spriteName = currentTheme.windowSpriteName;
						break;
					case GameColorTheme.GameColorThemeSettings.WindowBackground:
						spriteName = currentTheme.windowSpriteName;
						break;
					case GameColorTheme.GameColorThemeSettings.VIP:
						spriteName = currentTheme.buttonSpriteName;
						break;
					case GameColorTheme.GameColorThemeSettings.VIPBackground:
						spriteName = currentTheme.windowSpriteName;
						break;
					case GameColorTheme.GameColorThemeSettings.ButtonBevelOverlay:
						spriteName = currentTheme.buttonBevelOverlaySprite;
						// Only the two bevel overlay cases set borderSettings, and this drives the
						// overlay layout and fillCenter choice further down.
						borderSettings = GameColorTheme.currentGameColorTheme.buttonOverlayBorder;
						showOverlay = GameColorTheme.currentGameColorTheme.useButtonBevelOverlay;
						break;
					case GameColorTheme.GameColorThemeSettings.WindowBevelOverlay:
						spriteName = currentTheme.windowBevelOverlaySprite;
						borderSettings = GameColorTheme.currentGameColorTheme.windowOverlayBorder;
						showOverlay = GameColorTheme.currentGameColorTheme.useBevelOverlayOnWindow;
						break;
				}

				// Done incase these are not UISprites
				UISprite uiSpriteType = widget as UISprite;
				// A widget that is not a UISprite ends the method here, so the button step below
				// does not run.
				if (!uiSpriteType)
				{
					Debug.LogError("No sprite!!!");
					return;
				}

				// Set the sprite
				if (spriteName != string.Empty && spriteName != lastSpriteUsed)
				{
					// Reached only for a non-empty name that differs from the previous one.
					lastSpriteUsed = spriteName;
					uiSpriteType.spriteName = spriteName;
				}

				// Apply the size changes if they are set
				if (borderSettings != null)
				{
					// For the buttons since the parent buttons do not have overlay references
					if (overlayStretch == null)
						overlayStretch = transform.GetComponent<UIStretch>();

					// Without a stretch or its container the method ends here, so the overlay's
					// enabled state, fill and button colours are left unchanged.
					if (overlayStretch == null || overlayStretch.widgetContainer == null)
						return;

					// This toggles the widget component. The enabled check at the top of this
					// method reads this script's enabled flag, not the widget's.
					widget.enabled = showOverlay;

					overlayStretch.style = UIStretch.Style.Both;
					if (borderSettings != null)
					{
						overlayStretch.pixelOffsets.top = borderSettings.top;
						overlayStretch.pixelOffsets.bottom = borderSettings.bottom;
						overlayStretch.pixelOffsets.left = borderSettings.left;
						overlayStretch.pixelOffsets.right = borderSettings.right;
						transform.localPosition = borderSettings.positionOffset;
					}

					// An overlay draws only its border, while other setSprite sprites below get
					// their centre filled.
					uiSpriteType.fillCenter = false;
				}
				else
				{
					uiSpriteType.fillCenter = true;
				}
			}
		}

		// This runs for objects that have no widget and for widgets that passed through the sprite
		// step without returning early.
		UIButton button = gameObject.GetComponent<UIButton>();
		if (button != null)
		{
			Color buttonColor = currentTheme.GetColor(applyColor);
			buttonColor = new Color(buttonColor.r * colorMultiply, buttonColor.g * colorMultiply, buttonColor.b * colorMultiply, (preserveAlpha) ? 1f : buttonColor.a);
			// With preserveAlpha off, alpha is halved as well: a theme alpha of 1 gives a disabled
			// alpha of 0.5.
			Color buttonDisabledColor = buttonColor * .5f;
			buttonDisabledColor = new Color(buttonDisabledColor.r, buttonDisabledColor.g, buttonDisabledColor.b, (preserveAlpha) ? 1f : buttonDisabledColor.a);
			
			button.defaultColor = buttonColor;
			button.disabledColor = buttonDisabledColor;
			// These multiply alpha too, so alpha 1 becomes 1.25 when hovered and 1.5 when pressed.
			button.hover = buttonColor * 1.25f;
			button.pressed = buttonColor * 1.5f;
		}
	}

	/// <summary>
	/// Scales RGB by the multiplier and keeps the original alpha, unlike the Color-times-float
	/// products used for effect and button colours.
	/// </summary>
	public Color MultiplyColor(Color color, float multiplier) 
	{
		return new Color(color.r * multiplier, color.g * multiplier, color.b * multiplier, color.a);
	}

	/// <summary>
	/// Found lazily through GetComponent on the first overlay apply and then reused.
	/// </summary>
	private UIStretch overlayStretch;
	private GameColorTheme currentTheme;
}
