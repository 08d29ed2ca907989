/*
 * What a daily goal asks of the player.
 */
public enum GoalType
{
	Play,
	Collect,
	Get,
	Use,
	Purchase,
	Action
}
