/*
 * Invariant number formatting and conversion of integers to Roman numerals.
 */
using System.Globalization;
using System.Text;

public static class Helper
{
	public static readonly NumberFormatInfo numberFormatter = CultureInfo.InvariantCulture.NumberFormat;

	private static readonly int[] romanValues = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
	private static readonly string[] romanDigits = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };

	public static string IntToRoman(int number)
	{
		var sb = new StringBuilder();
		// Works greedily from the largest value: 1994 gives M, CM, XC, IV, "MCMXCIV"; zero or a
		// negative number gives an empty string.
		for (int i = 0; i < romanValues.Length; i++)
		{
			while (number >= romanValues[i])
			{
				sb.Append(romanDigits[i]);
				number -= romanValues[i];
			}
		}
		return sb.ToString();
	}
}
