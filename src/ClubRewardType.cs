/*
 * The kinds of club reward a bonus plate offers.
 */
public enum ClubRewardType
{
	YESTERDAY,
	TOP_CLUB_RANK,
	MILESTONE,
	MVP,
	COMMENDABLE,
	COMMENDATION
}
