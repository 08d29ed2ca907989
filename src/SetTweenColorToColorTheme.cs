using UnityEngine;


/// <summary>
/// Allows a centralized scriptable version of NGUI tween color values by allowing the user to set where the tween
/// colors will come from.  Since only tween nodes are going to get these updates it will not work with standard
/// sprites, labels, etc.
/// </summary>
[RequireComponent(typeof(TweenColor))]
public class SetTweenColorToColorTheme : MonoBehaviour {
	
	public enum FromOrTo {
		From,
		To
	}
	
	public FromOrTo fromOrTo = FromOrTo.From;
	
	public ColorTheme colorToUse;
	
	[Tooltip("Use the alpha that is already defined in the TweenColor, ignore the alpha defined in the color theme")]
	public bool preserveAlpha = false;
	
	TweenColor tween = null;
	
	void Awake () {
		tween = gameObject.GetComponent(typeof(TweenColor)) as TweenColor;
		
		Color newColor = Color.magenta;
		float originalAlpha = newColor.a;
		
		if (fromOrTo == FromOrTo.To) 
		{
			if (preserveAlpha)
			{
				newColor.a = tween.to.a;
			}
			
			tween.to = newColor;
		}
		else
			{
				if (preserveAlpha) 
				{
					newColor.a = tween.from.a;
				}
				
				tween.from = newColor;
			}
		}
	}
				
	
	
	
	

/// <summary>
/// Allows a centralized scriptable version of NGUI tween color values that will use the Game color theme.  Different 
/// than the ColorTheme because it will pull the color for the selected game.  THIS IS FOR TWEEN COLORS ONLY AND WILL
/// NOT WORK ON LABELS, SPRITES AND OTHER COLORIZED NODES.
/// </summary>
[RequireComponent(typeof(TweenColor))]
public class SetTweenColorToGameColorTheme : MonoBehaviour {
	
	public enum FromOrTo {
		From,
		To
	}
	
	public FromOrTo fromOrTo = FromOrTo.From;
	
	public GameColorTheme.GameColorThemeSettings colorToUse;
	
	[Tooltip("Use the alpha that is already defined in the TweenColor, ignore the alpha defined in the color theme")]
	public bool preserveAlpha = false;
	
	[Tooltip("Multiply the color by this value, use this to get a brighter or darker shader of the color")]
	public float colorMultiply = 1f;
	
	TweenColor tween = null;
	
	void Awake () 
	{
		tween = gameObject.GetComponent(typeof(TweenColor)) as TweenColor;
		
		Color newColor = GameColorTheme.currentGameColorTheme.GetColor(colorToUse);
		
		float orignalAlpha = newColor.a;
		newColor = new Color (newColor.r * colorMultiply, newColor.g * colorMultiply, newColor.b * colorMultiply, newColor.a);
		
		if (fromOrTo == FromOrTo.To) 
		{
			if (preserveAlpha)
			{
				newColor.a = tween.to.a;
			}
			
			tween.to = newColor;
		}
		else
		{
			if (preserveAlpha) 
			{
				newColor.a = tween.from.a;
			}
			
			tween.from = newColor;
		}
	}
}
