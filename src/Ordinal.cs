/*
 * English ordinals: AddOrdinal gives the suffix of a number ("st", "nd", "rd", "th"; 11 to 13 take
 * "th"), GetOrdinalFormat the number with its suffix.
 */
public class Ordinal
{
	public static string AddOrdinal(int num)
	{
		switch (num % 100)
		{
			case 11:
			case 12:
			case 13:
				return "th";
		}
		switch (num % 10)
		{
			case 1:
				return "st";
			case 2:
				return "nd";
			case 3:
				return "rd";
			default:
				return "th";
		}
	}

	public static string GetOrdinalFormat(int num)
	{
		return num + AddOrdinal(num);
	}
}
