/*
 * Shows a consumable's value, sprite and texture. SetSprite enables every sprite for credits but
 * only the first for other consumables, then loads one texture from Resources and applies it to
 * every UITexture.
 */
using UnityEngine;

public class ItemDisplay : MonoBehaviour
{
	[SerializeField] private UILabel itemValue;
	[SerializeField] private VariableGameBasedSprite[] itemSprites;
	[SerializeField] private UITexture[] textures;
	
	public void SetValue(string value)
	{
		itemValue.text = value;
	}
	
	public void SetSprite(Consumable consumable, int packageScale)
	{
		if(itemSprites.Length > 0)
		{
			for(var i = 0; i < itemSprites.Length; i++)
			{
				// For non-credit consumables only index 0 is shown and updated; the others are
				// hidden.
				if(i > 0 && consumable != Consumable.credits)
				{
					NGUITools.SetActive(itemSprites[i].gameObject, false);
				}
				else
				{
					NGUITools.SetActive(itemSprites[i].gameObject, true);
					itemSprites[i].ChangeSprite(consumable, packageScale);
				}
			}
		}
		
		Texture t = null;
		
		foreach(var tex in textures)
		{
			// The texture is loaded on the first pass; if that load returns null it is tried again
			// for each later UITexture.
			if(t == null)
			{
				t = GetTexture(consumable, packageScale);
			}
			
			if(!!t)
			{
				tex.mainTexture = t;
				tex.MakePixelPerfect();

				//hack to make the credit pig in the store about the right size
				if(packageScale == 1 && consumable == Consumable.credits){
					// Applied after MakePixelPerfect, so the credit texture ends at 0.7 of its
					// native size.
					tex.transform.localScale = tex.transform.localScale * .7f;
				}
			}
		}
	}
	
	private Texture GetTexture(Consumable consumable, int packageScale)
	{
		string suffix = App.StoreConfig.CurrencyTheme.GetCurrencySpriteSuffix();
		// 0 means the largest package, and values above 6 are capped; with suffix S, scale 9 loads
		// currencies/creditsS_6.
		if(packageScale == 0) packageScale = 6;
		string package = "_"+Mathf.Min(packageScale, 6);
		
		// Other consumables ignore the theme and scale and load currencies/<name>.
		if(consumable != Consumable.credits)
		{
			suffix = string.Empty;
			package = string.Empty;
		}
		
		string path = "currencies/" + consumable + suffix + package;
		
		var texture = Resources.Load(path) as Texture;
		
		if(texture == null)
		{
			Debug.LogError("could not find: " + path);
		}
		
		return texture;
	}
	
	public void Hide()
	{
		NGUITools.SetActive(this.gameObject, false);
	}

	public void Show()
	{
		NGUITools.SetActive(this.gameObject, true);
	}
}
