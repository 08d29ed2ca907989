/*
 * A per-game ScriptableObject asset that holds UI colours, text styles, sprite names, border
 * offsets and atlases. It is loaded lazily from Resources into a static cache keyed by
 * App.Config.gamePathName. Callers pass a GameColorThemeSettings slot to GetColor,
 * GetTextColorSetting or GetTextEffectColor. Each uses its own switch, so one slot can map to
 * different text settings in different lookups, and unmatched slots fall back to white or
 * titleText with a log message. FlushStatics clears the cache so that the next access reloads it.
 */
using UnityEngine;

[System.Serializable]
public class GameColorTheme : ScriptableObject {

	[System.NonSerialized]
	private static GameColorTheme _currentGameColorTheme;
	/// <summary>
	/// If the load fails, the cache stays null and every later read calls Resources.Load again.
	/// </summary>
	public static GameColorTheme currentGameColorTheme {
		get {
			if( _currentGameColorTheme == null ) {
				_currentGameColorTheme = LoadGameColorTheme( App.Config.gamePathName );
			}
			return _currentGameColorTheme;
		}
	}

	/// <summary>
	/// Unity stores enum fields as their integer values, so inserting or reordering members here
	/// changes what existing components and assets point to. None is used as the off value.
	/// </summary>
	public enum GameColorThemeSettings {
		None,
		ButtonDefault,
		ButtonImportant,
		Trough,
		Window,
		WindowBackground,
		VIP,
		VIPBackground,
		VIPWindow,VIPLight,
		ButtonBevelOverlay,
		WindowBevelOverlay,
		SpecialOverlay,
		PlayerExprienceBar,
		SpinButton,
		ButtonSecondary,
		TitleText,
		DescriptionText,
		Subtext,
		WindowGradientTop,
		WindowGradientBottom
	}

	#region BUTTON GROUP (For buttons or other items that must conform)
	/// <summary>
	/// One text style. ApplyGameColorTheme copies it onto a UILabel, assigning maxFontScale to
	/// maxFontSize.
	/// </summary>
	[System.Serializable]
	public class TextColorSetting
	{
		public Color color = Color.white;
		public UILabel.Effect effect = new UILabel.Effect();
		public Color effectColor = new Color(0.25f, 0.25f, 0.25f, 0.25f);
		public Vector2 effectDistance = new Vector2(1, 1);
		public int maxFontScale;
	}

	public TextColorSetting buttonDefaultText;
	public TextColorSetting buttonSecondaryText;
	public TextColorSetting buttonImportantText;

	public BorderSettings buttonFillAdjust;
	/// <summary>
	/// Read for the ButtonBevelOverlay slot. It supplies the UIStretch pixel offsets and local
	/// position of the overlay.
	/// </summary>
	public BorderSettings buttonOverlayBorder;

	[System.Serializable]
	public class BorderSettings
	{
		[Tooltip("Number of pixels to offset from left")]
		public int left = 2;
		[Tooltip("Number of pixels to offset from right")]
		public int right = 2;
		[Tooltip("Number of pixels to offset from top")]
		public int top = 2;
		[Tooltip("Number of pixels to offset from bottom")]
		public int bottom = 2;
		public Vector3 positionOffset = new Vector3(0,0,0);

		/// <summary>
		/// This is the only declared constructor, so code that builds one must pass all five
		/// values, while the field initialisers give the inspector defaults of 2.
		/// </summary>
		public BorderSettings(int borderLeft, int borderRight, int borderTop, int borderBottom, Vector3 borderPositionOffset)
		{
			left = borderLeft;
			right = borderRight;
			top = borderTop;
			bottom = borderBottom;
			positionOffset = borderPositionOffset;
		}
	}

	[Header("Buttons")]
	public Color buttonDefault = new Color (0.04f, 1, .58f);
	public Color buttonSecondary = new Color (0, 1, 1);
	public Color buttonImportant = new Color (0, 1, 1);

	/// <summary>
	/// Becomes the overlay widget's enabled state when ApplyGameColorTheme lays out a button bevel
	/// overlay.
	/// </summary>
	public bool useButtonBevelOverlay = true;
	/// <summary>
	/// Private, so it can only be read through GetColor with ButtonBevelOverlay.
	/// </summary>
	private Color buttonBevelOverlay = new Color (1, 1, 1, 1);
	public string buttonSpriteName = "sliced_btn_fill_bg"; // internal space is 6,6 - up space is 8,8
	public string buttonBevelOverlaySprite = "sliced_btn_overlay";
	#endregion


	#region TROUGH GROUP - (For item timers or item counters backgrounds)
	// Done for player selection under profile window
	public Color trough = Color.white;
	/// <summary>
	/// ApplyGameColorTheme gives Trough widgets windowSpriteName instead of this field.
	/// </summary>
	public string troughSpriteName = "box_trough"; // same as window currently
	#endregion

	#region WINDOW GROUP - (For windows, popups, one off button attached to windows)
	public Color windowTop = new Color (.05f, .23f, .29f); // Top gradient
	public Color windowBottom = new Color (.20f, .43f, .49f); // Botttom gradient

	[Header("Window")]
	public TextColorSetting titleText;
	public TextColorSetting descriptionText;
	public TextColorSetting subtext;

	public string windowSpriteName = "sliced_window_fill_bg"; // internal sprite is 9,9 - up space is 11,11
	public bool useBevelOverlayOnWindow = true;

	private Color windowBevelOverlay = new Color (1, 1, 1, 1);
	public string windowBevelOverlaySprite = "button_white03_overlay"; // Internal space 3,3 - up space is 4,4
	/// <summary>
	/// Hidden in the inspector but still serialized. GetColor returns it for the Window slot
	/// instead of windowTop or windowBottom.
	/// </summary>
	[HideInInspector]
	public Color windowSolid = new Color (0, .13f, .16f); // Sold color of the above gradient
	[HideInInspector]
	public Color windowBackground = new Color (0, 0, 0, .5f);

	/// <summary>
	/// Read for the WindowBevelOverlay slot, with useBevelOverlayOnWindow deciding whether the
	/// overlay widget stays enabled.
	/// </summary>
	public BorderSettings windowOverlayBorder;
	#endregion

	#region VIP - For VIP Window, VIP Display, VIP Money Watcher, VIP Lobby
	[Header("VIP")]
	public Color VIP = new Color(117f/255f, 38f/255f, 183f/255f, 1);
	public Color VIPBackground = new Color(117f/255f, 38f/255f, 183f/255f, 1);
	public Color VIPWindow = new Color(117f/255f, 38f/255f, 183f/255f, 1);
	public Color VIPLight = new Color(117f/255f, 38f/255f, 183f/255f, 1);
	#endregion
	
	#region MISC 
	[Header("Scratch card:")]

	public Texture ScratchCardTexture;
	public Texture ScratchLayerTexture;

	[Header("Atlases")]
	public UIAtlas gameLogos;
	public UIAtlas avatarsAtlas;

	[Header("Misc")]

	// Progress Bar glow @PlayerExprienceBar
	public Color playerXPFill = new Color (0, 1, .56f);
	#endregion MISC

	// Used for sliced sprites, used when atlases switch from HD to non HD
	[PopupAttribute("Default", "_gold")]
	[SerializeField]
	private string spriteSuffix = "Default";

	/// <summary>
	/// "Default" maps to an empty suffix, so base sprite names stay as they are; "_gold" is
	/// returned as-is, turning "btn" into "btn_gold" when appended.
	/// </summary>
	public string GetSpriteSuffix()
	{
		if (spriteSuffix == "Default")
			return string.Empty;
		return spriteSuffix;
	}
	
	/// <summary>
	/// Maps a slot to one colour field. None, SpecialOverlay, SpinButton and the three text slots
	/// fall through to the warning and return white.
	/// </summary>
	public Color GetColor(GameColorThemeSettings colorSetting ) {
		switch( colorSetting ) {
		case GameColorThemeSettings.ButtonDefault:
			return buttonDefault;
		case GameColorThemeSettings.ButtonSecondary:
			return buttonSecondary;
		case GameColorThemeSettings.ButtonImportant:
			return buttonImportant;
		case GameColorThemeSettings.Trough:
			return trough;
		case GameColorThemeSettings.Window:
			return windowSolid;
		case GameColorThemeSettings.WindowGradientTop:
			return windowTop;
		case GameColorThemeSettings.WindowGradientBottom:
			return windowBottom;
		case GameColorThemeSettings.WindowBackground:
			return windowBackground;
		case GameColorThemeSettings.VIP:
			return VIP;
		case GameColorThemeSettings.VIPBackground:
			return VIPBackground;
		case GameColorThemeSettings.VIPWindow:
			return VIPWindow;
		case GameColorThemeSettings.VIPLight:
			return VIPLight;
		case GameColorThemeSettings.ButtonBevelOverlay:
			return buttonBevelOverlay;
		case GameColorThemeSettings.WindowBevelOverlay:
			return windowBevelOverlay;
		case GameColorThemeSettings.PlayerExprienceBar:
			return playerXPFill;
		default:
			Debug.LogWarning("Color not implemented? GameColorThemeSettings." + colorSetting);
				return Color.white;
		}

	}


	/// <summary>
	/// When getEffectColor is true it returns the effectColor of the chosen text setting instead of
	/// its colour.
	/// </summary>
	public Color GetTextEffectColor(GameColorThemeSettings colorSetting, bool getEffectColor = false)
	{
		switch( colorSetting )
		{
		case GameColorThemeSettings.ButtonDefault:
			return getEffectColor ? buttonDefaultText.effectColor : buttonDefaultText.color;
		case GameColorThemeSettings.ButtonSecondary:
			return getEffectColor ? buttonSecondaryText.effectColor : buttonSecondaryText.color;
		case GameColorThemeSettings.ButtonImportant:
			return getEffectColor ? buttonImportantText.effectColor : buttonImportantText.color;
		case GameColorThemeSettings.Trough:
			// From here on, the mapping differs from GetTextColorSetting: WindowBackground, VIP
			// and VIPBackground use titleText here but subtext or descriptionText there.
			return getEffectColor ? descriptionText.effectColor : descriptionText.color;
		case GameColorThemeSettings.Window:
			return getEffectColor ? titleText.effectColor : titleText.color;
		case GameColorThemeSettings.WindowBackground:
			return getEffectColor ? titleText.effectColor : titleText.color;
		case GameColorThemeSettings.VIP:
			return getEffectColor ? titleText.effectColor : titleText.color;
		case GameColorThemeSettings.VIPBackground:
			return getEffectColor ? titleText.effectColor : titleText.color;
		case GameColorThemeSettings.TitleText:
			return getEffectColor ? titleText.effectColor : titleText.color;
		case GameColorThemeSettings.DescriptionText:
			return getEffectColor ? descriptionText.effectColor : descriptionText.color;
		case GameColorThemeSettings.Subtext:
			return getEffectColor ? subtext.effectColor : subtext.color;
		default:
			Debug.LogWarning("Text Effect Color not implemented? GameColorThemeSettings." + colorSetting);
			return Color.white;
		}
		
	}


	/// <summary>
	/// Never returns null for an unmatched slot, so callers get null only when the mapped field
	/// itself is unset.
	/// </summary>
	public TextColorSetting GetTextColorSetting(GameColorThemeSettings colorSetting)
	{
		switch (colorSetting) 
		{
		case GameColorThemeSettings.ButtonDefault:
			return buttonDefaultText;
		case GameColorThemeSettings.ButtonSecondary:
			return buttonSecondaryText;
		case GameColorThemeSettings.ButtonImportant:
			return buttonImportantText;
		case GameColorThemeSettings.Trough:
			return descriptionText;
		case GameColorThemeSettings.Window:
			return titleText;
		case GameColorThemeSettings.WindowBackground:
			return subtext;
		case GameColorThemeSettings.VIP:
			return descriptionText;
		case GameColorThemeSettings.VIPBackground:
			return descriptionText;
		case GameColorThemeSettings.TitleText:
			return titleText;
		case GameColorThemeSettings.DescriptionText:
			return descriptionText;
		case GameColorThemeSettings.Subtext:
			return subtext;
		
		// Falls back to titleText, so unmapped slots such as None or SpinButton still get a title
		// style, and this is logged as an ordinary message.
		default:
			Debug.Log("Warning: Text setting not implemented for GameColorThemeSettings." + colorSetting);
			return titleText;
		}
	}

	/// <summary>
	/// Also stores its result in the static cache, replacing any theme that was loaded earlier,
	/// even when the result is null. For example, gameName "x" loads "game/x/ColorTheme_x".
	/// </summary>
	public static GameColorTheme LoadGameColorTheme(string gameName)
	{
		_currentGameColorTheme = Resources.Load<GameColorTheme>("game/" + gameName + "/ColorTheme_" + gameName);
		if ( _currentGameColorTheme == null ) {
			Debug.LogWarning("Color scheme not found: game/" + gameName + "/ColorTheme_" + gameName);
		} 
		return _currentGameColorTheme;
	}

	/// <summary>
	/// After this, the next read of currentGameColorTheme loads again using whatever gamePathName
	/// holds at that moment.
	/// </summary>
	public static void FlushStatics()
	{
		_currentGameColorTheme = null;
	}
}
