/*
 * Adds list helpers for triangular numbers that turn each item into its (l+4m+u)/6 value or pick
 * the highest-ranked item.
 */
using System.Collections.Generic;
using System.Linq;

namespace Models.FuzzyNumbers
{
   public static class TriangularListExtension
    {

       public static List<double> Defuzify(this List<Triangular> items)
       {
           List<double> newList=new List<double>();
           for (int i = 0; i < items.Count;i++)
           {
               // Uses the same formula as Triangular.Defuzzify, keeping list order.
               newList.Add((items[i].l + (4 * items[i].m) + items[i].u) / 6);
           }
           return newList;
       }

       /// <summary>
       /// The greatest item by ranking value, as Triangular orders.
       /// </summary>
       public static Triangular Max(this List<Triangular> items)
       {
         // Uses Triangular's IComparable ordering; an empty list gives null.
         return Enumerable.Max(items);
       }
    }
}
