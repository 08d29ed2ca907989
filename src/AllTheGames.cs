/*
 * The games an app prefab can be bootstrapped for; the name is the game's folder under
 * Resources/game.
 */
public enum AllTheGames
{
	Solitaire
}
