/*
 * Builds a fixed scale of eleven linguistic terms, from "None" to "Extremely high". Each term
 * pairs a label, a two-character abbreviation and a triangular fuzzy number. The constructor zips
 * three parallel lists by index into items of the list itself. A new instance therefore always
 * starts with the same eleven entries.
 */
using System.Collections.Generic;

namespace Models.FuzzyNumbers
{
   public class LinguisticTerms:List<LinguisticTermItem>
    {
           /// <summary>
           /// Label order sets each term's position, and that position picks the matching
           /// abbreviation and scale entry.
           /// </summary>
           public List<string> Labels = new List<string>(new string[]{ "None", "Very low" ,"Low" ,"Fairly low" ,"More or less low" ,"Medium" ,
                   "More or less high" ,"Fairly high" ,"High" ,"Very high" ,"Extremely high"});
           /// <summary>
           /// Single-letter codes keep a trailing space, so every abbreviation is two characters
           /// wide.
           /// </summary>
           public List<string> Abbreviations = new List<string>(new string[] { "N ", "VL", "L ", "FL", "ML", "M ", "MH", "FH", "H ", "VH", "EH"});
           /// <summary>
           /// The scale runs from (0.1,0.1,1.0) up to (9,10,10), with centre values rising along
           /// the labels; only the ends are flattened, where l equals m or m equals u.
           /// </summary>
           public List<Triangular> DefaultFuzzyScale = new List<Triangular> { new Triangular() { l = 0.1, m = 0.1, u = 1.0 },
                                                                                     new Triangular() { l = 0.1, m = 1.0, u = 2.0 },
                                                                                      new Triangular() { l = 1, m = 2, u = 3 },
                                                                                      new Triangular() { l = 2, m = 3, u = 4 },
                                                                                      new Triangular() { l = 3, m = 4, u = 5 },
                                                                                      new Triangular() { l = 4, m = 5, u = 6 },
                                                                                      new Triangular() { l = 5, m = 6, u = 7 },
                                                                                      new Triangular() { l = 6, m = 7, u = 8 },
                                                                                      new Triangular() { l = 7, m = 8, u = 9 },
                                                                                      new Triangular() { l = 8, m = 9, u = 10 },
                                                                                      new Triangular() { l = 9, m = 10, u = 10 }
                                                                               };
           /// <summary>
           /// The loop is bounded by Labels.Count, so Abbreviations and DefaultFuzzyScale must hold
           /// at least as many entries or indexing throws ArgumentOutOfRangeException.
           /// </summary>
           public LinguisticTerms()
           {
               for (int i = 0; i < Labels.Count;i++)
               {
                   // A Triangular can be stored in the FuzzyNumber-typed property because
                   // Triangular derives from FuzzyNumber.
                   Add(new LinguisticTermItem() { Label = Labels[i], Abbreviation = Abbreviations[i], FuzzyScales = DefaultFuzzyScale[i] });
               }
           }
    }
   public class LinguisticTermItem
   {
        public string Label { get; set; }
        public string Abbreviation { get; set; }
        public FuzzyNumber FuzzyScales { get; set; }
   }
}
