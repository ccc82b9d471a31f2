/*
 * Holds two static lookup tables keyed by the same nine LinguisticVariable members. One table maps
 * each term to an It2fn and the other maps it to a Triangular. Both It2fn constructors that take a
 * term read the first table. The second table is built from three-number strings.
 */
using System.Collections.Generic;

namespace Models.FuzzyNumbers
{
    public class LinguisticMapper
    {
        /// <summary>
        /// In every entry except n and lp, the lower trapezoid has heights 0.8 and X points lying
        /// inside the upper trapezoid's range, whose heights are 1; for n and lp the two trapezoids
        /// are identical.
        /// </summary>
        public static Dictionary<LinguisticVariable, It2fn> It2fnLinguisticVariable = new Dictionary<LinguisticVariable, It2fn>()
        {
            {LinguisticVariable.n, new It2fn {L = new Trapezoidal {H = new[] {1.0, 1.0}, X = new[] {0.0, 0.0, 0.0, 0.0}}, U = new Trapezoidal {H = new[] {1.0, 1.0}, X = new[] {0.0, 0.0, 0.0, 0.0}}}},
            {LinguisticVariable.vl, new It2fn {L = new Trapezoidal {H = new[] {0.8, 0.8}, X = new[] {.0075, .0075, .0150, 0.0525}}, U = new Trapezoidal {H = new[] {1.0, 1.0}, X = new[] {.0000, .0000, .0200, 0.0700}}}},
            {LinguisticVariable.l, new It2fn {L = new Trapezoidal {H = new[] {0.8, 0.8}, X = new[] {.0875, .1200, .1600, 0.1825}}, U = new Trapezoidal {H = new[] {1.0, 1.0}, X = new[] {.0400, .1000, .1800, 0.2300}}}},
            {LinguisticVariable.ml, new It2fn {L = new Trapezoidal {H = new[] {0.8, 0.8}, X = new[] {.2325, .2550, .3250, 0.3575}}, U = new Trapezoidal {H = new[] {1.0, 1.0}, X = new[] {.1700, .2200, .3600, 0.4200}}}},
            {LinguisticVariable.m, new It2fn {L = new Trapezoidal {H = new[] {0.8, 0.8}, X = new[] {.4025, .4525, .5375, 0.5675}}, U = new Trapezoidal {H = new[] {1.0, 1.0}, X = new[] {.3200, .4100, .5800, 0.6500}}}},
            {LinguisticVariable.mh, new It2fn {L = new Trapezoidal {H = new[] {0.8, 0.8}, X = new[] {.6500, .6725, .7575, 0.7900}}, U = new Trapezoidal {H = new[] {1.0, 1.0}, X = new[] {.5800, .6300, .8000, 0.8600}}}},
            {LinguisticVariable.h, new It2fn {L = new Trapezoidal {H = new[] {0.8, 0.8}, X = new[] {.7825, .8150, .8850, 0.9075}}, U = new Trapezoidal {H = new[] {1.0, 1.0}, X = new[] {.7200, .7800, .9200, 0.9700}}}},
            {LinguisticVariable.vh, new It2fn {L = new Trapezoidal {H = new[] {0.8, 0.8}, X = new[] {.9475, .9850, .9925, 0.9925}}, U = new Trapezoidal {H = new[] {1.0, 1.0}, X = new[] {.9300, .9800, 1.0000, 1.0000}}}},
            {LinguisticVariable.lp, new It2fn {L = new Trapezoidal {H = new[] {1.0, 1.0}, X = new[] {1.00, 1.000, 1.0000, 1.0000}}, U = new Trapezoidal {H = new[] {1.0, 1.0}, X = new[] {1.00, 1.000, 1.0000, 1.0000}}}}
        };

        /// <summary>
        /// Triangular counterparts of the same terms, whose numbers rise from n through vh, while
        /// lp is (1,1,1); Triangular's string constructor parses each string during static
        /// initialization.
        /// </summary>
        public static Dictionary<LinguisticVariable, Triangular> TriangularLinguisticVariable =
            new Dictionary<LinguisticVariable, Triangular>
            {
                {LinguisticVariable.n, new Triangular("(0.1,0.1,1)")},
                {LinguisticVariable.vl, new Triangular("(0.1,1,2)")},
                {LinguisticVariable.l, new Triangular("(1,2,3)")},
                {LinguisticVariable.ml, new Triangular("(2,3.5,5)")},
                {LinguisticVariable.m, new Triangular("(4,5,6)")},
                {LinguisticVariable.mh, new Triangular("(5,6.5,8)")},
                {LinguisticVariable.h, new Triangular("(7,8,9)")},
                {LinguisticVariable.vh, new Triangular("(9,10,10)")},
                {LinguisticVariable.lp, new Triangular("(1,1,1)")},
            };
    }
}
