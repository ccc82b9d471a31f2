/*
 * Holds an ordered list of It2fn values, empty after construction.
 */
using System.Collections.Generic;

namespace Models.FuzzyNumbers
{
	public class It2fs
	{
		public List<It2fn> A { get; set; }

		public It2fs()
		{
			A = new List<It2fn>();
		}
	}
}
