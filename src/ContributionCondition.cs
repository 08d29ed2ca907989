/*
 * What the player did to earn club points.
 */
public enum ContributionCondition
{
	BIG_WIN,
	BONUS_COLLECT,
	FLUSH_OR_BETTER,
	LEVEL_UP,
	PURCHASE_PACKAGE
}
