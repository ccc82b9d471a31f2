/*
 * Supplies ICalculator operations for Triangular by forwarding to Triangular's own operators, so
 * generic code can do arithmetic on triangular values.
 */
using Models.FuzzyNumbers;

namespace Models.Numbers
{
    internal struct TriangularCalculator : ICalculator<Triangular>
    {
        public Triangular Sum(Triangular a, Triangular b)
        {
            return a + b;
        }

        public Triangular Difference(Triangular a, Triangular b)
        {
            return a - b;
        }

        /// <summary>
        /// Orders by ranking value and returns only -1, 0 or 1; a NaN difference fails both tests
        /// and falls through to -1.
        /// </summary>
        public int Compare(Triangular a, Triangular b)
        {
            var ret = a.GetRankingValue() - b.GetRankingValue();
            if (ret > 0) return 1;
            if (ret == 0) return 0;
            return -1;
        }

        public Triangular Multiply(Triangular a, Triangular b)
        {
            return a * b;
        }

        public Triangular Divide(Triangular a, Triangular b)
        {
            return a / b;
        }

        public Triangular Divide(Triangular a, int b)
        {
            // Integer division becomes multiplication by 1.0 / b, which is computed in double, so
            // b = 4 gives 0.25 and b = 0 gives infinity rather than an exception.
            return (1.0 / b) * a;
        }
    }
}
