/*
 * Switches a flat chip sprite to one of six colored variants chosen by index.
 */
using UnityEngine;

public class ChangeFlatChipColor : SpriteChange
{
	//DIY, ORDER MATTERS. Indecies should make sense, but follow the order.
	public string GetColor(int colorIndex)
	{
		string spriteName = string.Empty;
		// Indexes outside 0 to 5 fall through and return an empty name.
		switch (colorIndex)
		{
			case 0:
				spriteName = "Sprite_CoinLayingFlat";
				break;
			case 1:
				spriteName = "Sprite_CoinLayingFlat_blue"; //blue
				break;
			case 2:
				spriteName = "Sprite_CoinLayingFlat_red"; //red
				break;
			case 3:
				spriteName = "Sprite_CoinLayingFlat_purple"; //purple
				break;
			case 4:
				spriteName = "Sprite_CoinLayingFlat_black"; //vip //black
				break;
			case 5:
				spriteName = "Sprite_CoinLayingFlat_yellow"; //vip2 //yellow
				break;
		}

		return spriteName;
	}

	public void ChangeColor(int colorIndex)
	{
		// The name goes through SetSprite, which checks the atlas first.
		SetSprite(GetColor(colorIndex));
	}
}
