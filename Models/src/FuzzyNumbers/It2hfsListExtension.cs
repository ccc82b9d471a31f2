/*
 * Folds a list of It2hfn with +, starting from the first item; an empty list throws.
 */
using System.Collections.Generic;

namespace Models.FuzzyNumbers
{
	public static class It2hfsListExtension
	{
		public static It2hfn Sum(this List<It2hfn> items)
		{
			It2hfn result = items[0];
			for (var i = 1; i < items.Count; i++)
			{
				result = result + items[i];
			}
			return result;
		}
	}
}
