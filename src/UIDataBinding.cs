/*
 * Gives the display text of the player value that a data-bound label shows.
 */
public class UIDataBinding
{
	public static string BindData(DefaultDataType type)
	{
		switch (type)
		{
			case DefaultDataType.PLAYER_COINS:
				return App.Player.credits.ToString(Game.numberFormat);
			case DefaultDataType.PLAYER_CASH:
				return App.Player.Properties.coins.ToString(Game.numberFormat);
			case DefaultDataType.PLAYER_VIP_POINTS:
				return App.Player.VipPonts.ToString(Game.numberFormat);
			case DefaultDataType.PLAYER_LEVEL:
				return App.Player.level.ToString();
			default:
				return App.Player.Properties.profile_avatar_id.ToString();
		}
	}
}
