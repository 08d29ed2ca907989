/*
 * Shortens numbers for display by adding a thousands suffix. ConvertCurrencyToMetric works on
 * exact decimals and picks the suffix from digit counts. GetSplitConversion works on floats and
 * returns the number and the suffix letter separately.
 */
using UnityEngine;

public static class MetricSystem {
	
	private static string[] affix = new string[] {"","[ccbbaa] K[-]","[bbbbcc] M[-]","[ffcc77] B[-]","[99bbff] T[-]"}; // String initializer

	/// <summary>
	/// <para>Converts currency to a metric string. It counts the digits and trailing zeroes of the number,
	/// then chooses the proper affix (K, M, B, T) and rounds the remaining value to maxDecimals.</para>
	/// </summary>
	/// <returns>The formatted amount with its affix.</returns>
	/// <param name='number'>
	/// The amount to convert.
	/// </param>
	public static string ConvertCurrencyToMetric( decimal number , int maxDecimals = 2, int minDecimals = 0, int minDigits = 2, int condenseAfter = 10) {

		if(number == 0) return "0"; // Zero check!

		string output = "error"; // the final string output
		int numDigits = 0;
		int decimalDigits = 0;

		// count number of zeroes
		for(; number >= 1; number /= 10) { 

			// numDigits counts the digits before the point, and decimalDigits counts the run of
			// trailing zeros up to the first nonzero digit; 12000 gives 5 digits and 3 zeros,
			// leaving number at 0.12.
			if(number % 10 == 0 && decimalDigits == numDigits) decimalDigits++;
			numDigits++; //increase the counter
		}

		// find the affix to use
		int affixIndex = Mathf.Min((decimalDigits + maxDecimals) / 3, affix.Length - 1 );
		// see if within urgency limits
		if(numDigits - affixIndex*3 < minDigits) affixIndex--;
		// The suffix steps down when fewer than minDigits digits would stay in front of it, and
		// steps up while more than condenseAfter would; 1500 first picks K, but only 1 digit would
		// remain, so it prints 1,500.
		for(; numDigits - affixIndex*3 > condenseAfter; affixIndex++);

		affixIndex = Mathf.Max(Mathf.Min(affixIndex, affix.Length-1), 0);
		numDigits -= affixIndex*3;

		// Scales the leftover fraction back up by the digits kept in front of the suffix, so 0.12
		// with 2 digits becomes 12, printed as 12 with the K suffix.
		for(; numDigits > 0; numDigits--) {
			number *= 10;
		}

		// round
		number = System.Math.Round(number, maxDecimals);

		// create text the text that should show
		string formatting = "#,###.";
		for(int decimalIndex = 0; decimalIndex < maxDecimals; decimalIndex++ ) formatting += decimalIndex < minDecimals ? "0" : "#";
		output = number.ToString(formatting) + affix[affixIndex];

		return output;
	}

	//Takes a float and splits it into a number incrimented by thousands. (Hundreds, Thousands, Millions, Billions, etc)
	public static string[] GetSplitConversion (float number)
	{
		string[] consolidatedToReturn = new string[2];

		float checker = 10;

		// i ends as the digit count of the integer part: 45000 stops at i = 5, giving "45" and
		// "K", and 1234 gives "1.2" and "K".
		for(int i = 1; i<16; i++)
		{
			if(number >= checker && i < 15)
			{
				checker *= 10;
			}
			else
			{
				if(i <= 3) //k|9.999
				{
					consolidatedToReturn[0] = number.ToString();
					consolidatedToReturn[1] = "";
				}
				else if(i > 12) //13,14,15,16
				{
					consolidatedToReturn[0] = (number/Mathf.Pow(10,12)).ToString("###.#"); 
					consolidatedToReturn[1] = "T";
				}
				else if(i > 9) //10,11,12
				{
					consolidatedToReturn[0] = (number/Mathf.Pow(10,9)).ToString("###.#"); 
					consolidatedToReturn[1] = "B";
				}
				else if(i > 6)//7,8,9
				{
					consolidatedToReturn[0] = (number/Mathf.Pow(10,6)).ToString("###.#"); 
					consolidatedToReturn[1] = "M";
				}
				else if(i > 3)//4,5,6
				{
					consolidatedToReturn[0] = (number/Mathf.Pow(10,3)).ToString("###.#"); 
					consolidatedToReturn[1] = "K";
				}

				break;
			}
		}

		return consolidatedToReturn;
	}
}
