/*
 * Shows a currency icon on an NGUI sprite or, when there is no sprite, on a texture. The icon is
 * chosen from the icon type, a suffix number and the currency theme in App.StoreConfig. Start
 * always sets the icon once. Later enables set it again only when setSpriteOnEnable is on. The
 * first enable, which Unity runs before Start, is skipped. ChangeSprite stores the type and suffix
 * and builds the name with selectIcon. On the sprite path it may swap in the theme atlas before
 * assigning the name.
 */
using UnityEngine;
  
[ExecuteInEditMode]
public class VariableGameBasedSprite : MonoBehaviour
{
    public enum VariableSpriteType
    {
        credits,
        keys,
        eggs,
        powerups,
        flat,
		face,
    }

	/// <summary>
	/// The component lookup is cached lazily; the ! test uses Unity's object truth check, so a
	/// destroyed component is looked up again.
	/// </summary>
	private UISprite _icon;
	private UISprite icon
	{
		get
		{
			if ( !_icon )
			{
				_icon = GetComponent<UISprite>();
			}
			return _icon;
		}
	}
	
	private UITexture _texture;
	private UITexture texture
	{
		get
		{
			if ( !_texture )
			{
				_texture = GetComponent<UITexture>();
			}
			return _texture;
		}
	}
	
    [SerializeField]
    int spriteSuffixNumber = 1;    
    [SerializeField]
    private VariableSpriteType iconType;
	[Tooltip("Sets sprite on enable (every time), if off it will only be set once on Start()")]
	public bool setSpriteOnEnable =true;
	
    public bool makePixelPerfect = true;
	public bool useCurrencyAtlas = true;
	/// <summary>
	/// Stays true until Start has run, so OnEnable's call before Start does nothing and Start does
	/// the first set.
	/// </summary>
	private bool firstEnable = true;

    void OnEnable()
    {	
		if(setSpriteOnEnable && !firstEnable)
		{
       		ChangeSprite(iconType, spriteSuffixNumber);
		}
    }
  
    void Start()
    {
      	ChangeSprite(iconType, spriteSuffixNumber);
		firstEnable = false;
    }

    string selectIcon()
    {
        string iconString = iconType.ToString();
        string retVal = string.Empty;
		
		// A suffix of zero skips the table and uses the bare enum name, for example keys gives
		// "keys".
		if (spriteSuffixNumber == 0)
		{
			retVal = iconType.ToString();
		}
		else
		{

	        switch (iconString)
	        {
	            case "credits":
	             	if(!useCurrencyAtlas)
					{
		                //Note that this will grab the proper sprite from the master atlas, the atlas name is not set here.
		                retVal = "sprite_store_credits_" + spriteSuffixNumber + App.StoreConfig.CurrencyTheme.GetCurrencySpriteSuffix();
					}
					else
					{
		                // For example, suffix 3 with the currency atlas gives "credits_3".
		                retVal = "credits_" + spriteSuffixNumber;						
					}
	                break;
					
	            case "keys":
	                retVal = "sprite_store_keys_1";
	                break;
            
	             case "eggs":
	                retVal = "sprite_store_eggs_1";
	                break;

	            case "powerups":
	                retVal = "sprite_store_powerups_1";
	                break;
				
			case "flat":
				if (!useCurrencyAtlas)
				{
					// For example, a theme suffix of "_gold" maps to "_coin", giving
					// "Sprite_coinLayingFlat".
					string flatSprite = FlatCurrencyNameFromSuffix(App.StoreConfig.CurrencyTheme.GetCurrencySpriteSuffix()); 							//correct sprite suffix, with exception for credits
					retVal = "Sprite" + flatSprite + "LayingFlat";
				}
				else
				{
					retVal = "stackable";
				}
                break;
	            
			case "face":
                retVal = "sprite_face_credits" + App.StoreConfig.CurrencyTheme.GetCurrencySpriteSuffix(); 
                break;
	        }
		}

        return retVal;
    }
	
	/// <summary>
	/// Maps the theme's sprite suffix to the middle part of the flat sprite name; "_gold" becomes
	/// "_coin" and unlisted suffixes pass through unchanged.
	/// </summary>
	private string FlatCurrencyNameFromSuffix(string suffix)
	{
		switch(suffix)
		{
		case "":
			return "_credit";
		case "_gold":
			return "_coin";
		}
		
		return suffix;
	}

    /// <summary>
    /// Consumables other than the four listed fall back to credits.
    /// </summary>
    public static VariableSpriteType ConvertConsumableToSpriteType(Consumable c)
    {
        switch (c)
        {            
            case Consumable.credits:
                return VariableSpriteType.credits;
            case Consumable.keys:
                return VariableSpriteType.keys;                
            case Consumable.eggs:
                return VariableSpriteType.eggs;            
            case Consumable.powerups:
                return VariableSpriteType.powerups;                

        }

        return VariableSpriteType.credits;
    }

    public void ChangeSprite(Consumable currency, int suffixNumber = 1)
    {
        VariableSpriteType type = ConvertConsumableToSpriteType(currency);
        ChangeSprite(type, suffixNumber);
    }
		
    public void ChangeSprite(VariableSpriteType currency, int suffixNumber = 1)
    {
		// The suffix is capped at 6 and eggs are forced to 1, so a request of 9 for credits
		// becomes 6 and yields "credits_6".
		spriteSuffixNumber = Mathf.Min(suffixNumber, 6);
        iconType = currency;
        
		if (currency == VariableSpriteType.eggs)
		{
			spriteSuffixNumber = 1;			
		}


		string spriteName = selectIcon();

		// The sprite path wins whenever a UISprite exists, and the texture path runs only without
		// one; an empty name updates neither.
		if (icon && !string.IsNullOrEmpty(spriteName))
		{
			// The theme atlas is applied only when useCurrencyAtlas is on and the theme has one;
			// otherwise the name goes onto the sprite's existing atlas.
			if(useCurrencyAtlas && App.StoreConfig.CurrencyTheme.atlas)
			{
				SetReferenceAtlas(App.StoreConfig.CurrencyTheme.atlas);
			}

            icon.spriteName = spriteName;          		
            // Without an atlas the name is still stored, but MakePixelPerfect is skipped.
            if (icon.atlas == null)
            {			
                return;
            }

            if (makePixelPerfect)
            {
                icon.MakePixelPerfect();
            }
		}
		else if (texture && !string.IsNullOrEmpty(spriteName))
		{
			// The clamped suffix doubles as the package scale passed to the theme for credits.
			Texture tex = GetTexture(iconType, spriteSuffixNumber);
			if (tex)
			{
				texture.mainTexture = tex;
				if (makePixelPerfect)
				{
					texture.MakePixelPerfect();
				}
			}
		}
	}
	
	/// <summary>
	/// Credits ask the theme for a texture by scale, and face returns a new empty Texture. Other
	/// types load "currencies/" plus the type name from Resources, giving null when nothing of that
	/// name is a Texture.
	/// </summary>
	private Texture GetTexture(VariableSpriteType currencyType, int packageScale)
	{
		if (currencyType == VariableSpriteType.credits)
		{
			return App.StoreConfig.CurrencyTheme.GetCurrencyTexture(packageScale);
		}
		else if (currencyType == VariableSpriteType.face)
		{
			return new Texture();
		}

		string path = "currencies/" + currencyType.ToString();
		Texture retVal = Resources.Load(path) as Texture;
		return retVal;
	}


    /// <summary>
    /// Assigns the reference atlas prefab first, unless it is already set, and only then the theme
    /// atlas, as the bundling note requires. In play mode, a new empty UIAtlas is assigned if the
    /// prefab fails to load.
    /// </summary>
    void SetReferenceAtlas(UIAtlas currencyAtlas)
    {
        if (icon == null)
        {
            return;
        }

        //Currently for bundling reasons we need to use a reference prefab for the empty atlas,
        //so we want to set that atlas first then the new atlas
        if (icon.atlas == null || icon.atlas.name != "Currency_Reference_Atlas")
        {
            GameObject referenceAtlasObject = Resources.Load("prefabs/Currency_Reference_Atlas") as GameObject;
			if (referenceAtlasObject)
			{
				icon.atlas = referenceAtlasObject.GetComponent<UIAtlas>();
			}
 
            //If icon still doesn't have atlas, then we just need an empty uiatlas so that it will accept the new atlas
            if (icon.atlas == null && Application.isPlaying)
            {
                icon.atlas = new UIAtlas();
            }
        }

        icon.atlas = currencyAtlas;
    }
}
