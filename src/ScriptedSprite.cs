/*
 * Lazily caches the required UISprite, through which GenerateSprite sets name, type, size, color.
 */
using UnityEngine;

[RequireComponent(typeof (UISprite))]
public class ScriptedSprite : MonoBehaviour
{
	private UISprite sprite;
	
	public UISprite SpriteComponent
	{
		get
		{
			if (null == sprite)
			{
				sprite = GetComponent<UISprite>();
			}
			return sprite;
		}
	}
}
