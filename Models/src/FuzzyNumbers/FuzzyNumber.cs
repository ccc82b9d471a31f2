/*
 * Pairs a string type label with an array of values and declares binary addition, binary
 * multiplication and double-by-number multiplication operators on the type.
 */
using System;

namespace Models.FuzzyNumbers
{
	public class FuzzyNumber
	{
		public String Type { get; set; }
		public double[] Value { get; set; }
		public static FuzzyNumber operator + (FuzzyNumber A1, FuzzyNumber A2)
		{
			FuzzyNumber temp = new FuzzyNumber();
			return temp;
		}
		public static FuzzyNumber operator * (FuzzyNumber A1, FuzzyNumber A2)
		{
			FuzzyNumber temp = new FuzzyNumber();
			return temp;
		}

		public static FuzzyNumber operator *(double n, FuzzyNumber A1)
		{
			FuzzyNumber temp = new FuzzyNumber();
			return temp;
		}
	}
}
