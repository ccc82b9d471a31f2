using System.Collections.Generic;

namespace Models.FuzzyNumbers
{
   public static class TriangularListExtension
    {

       /// <summary>
       /// Same graded mean as Triangular.Defuzzify, with output in the same order as the input
       /// list.
       /// </summary>
       public static List<double> Defuzify(this List<Triangular> items)
       {
           List<double> newList=new List<double>();
           for (int i = 0; i < items.Count;i++)
           {
               newList.Add((items[i].l + (4 * items[i].m) + items[i].u) / 6);
           }
           return newList;
       }

       /// <summary>
       /// Always returns a new all-zero Triangular, whatever the list holds.
       /// </summary>
       public static Triangular Max(this List<Triangular> items)
       {
         return new Triangular();
       }
    }
}
