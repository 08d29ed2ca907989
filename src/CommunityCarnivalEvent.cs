/*
 * The community event's club contributions: each DescriptionKey is the queue priority of the
 * club banner for that kind of contribution.
 */
public static class CommunityCarnivalEvent
{
	public static class DescriptionKey
	{
		public const int experience_bonus = 145;
	}
}
