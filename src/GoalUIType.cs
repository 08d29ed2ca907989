/*
 * How a daily goal is shown.
 */
public enum GoalUIType
{
	Text
}
