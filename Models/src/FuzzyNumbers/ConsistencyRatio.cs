using System;
using System.Collections.Generic;
using System.Linq;
using MathNet.Numerics;
using MathNet.Numerics.LinearAlgebra;

namespace Models.FuzzyNumbers
{
    public class ConsistencyRatio
    {
        #region Property

        /// <summary>
        /// Judgements indexed [row][column]; every row is read for n columns, where n is the row
        /// count, so the matrix must be square.
        /// </summary>
        private Triangular[][] matrix { get; set; }
        /// <summary>
        /// One triangular weight per row, filled by SetW from Cmin and Cmax and later read by
        /// getMatrixElementMaxTuple.
        /// </summary>
        private List<Triangular> w { get; set; }
        private double Cmin { get; set; }
        private double Cmax { get; set; }
        /// <summary>
        /// Fixed at 9 by the constructor before SetC reads it.
        /// </summary>
        private double sigma { get; set; }
        /// <summary>
        /// Final score, C times the largest element gap; a matrix whose every judgement equals its
        /// weight ratio gives 0.
        /// </summary>
        private double I { get; set; }
        private int n { get; set; }
        private double C { get; set; }

        #endregion

        /// <summary>
        /// For each row, divides the geometric mean of its middle values by the geometric mean of
        /// its lower values and keeps the smallest ratio; for the row (1,1,1),(2,3,4) that is
        /// sqrt(1·3)/sqrt(1·2) ≈ 1.225.
        /// </summary>
        private double SetCmin()
        {
            var CminList = new List<double>();
            for (var i = 0; i < n; i++)
            {
                double numerator = 1;
                double denominator = 1;
                for (var j = 0; j < n; j++)
                {
                    numerator *= (matrix[i][j].m);
                    denominator *= matrix[i][j].l;
                }

                numerator = Math.Pow(numerator, 1.0 / (n));
                denominator = Math.Pow(denominator, 1.0 / (n));
                var result = numerator / denominator;
                CminList.Add(result);
            }

            return CminList.Min();
        }

        /// <summary>
        /// Same per-row geometric-mean ratio as SetCmin but with upper values in the denominator,
        /// keeping the largest ratio instead of the smallest.
        /// </summary>
        private double SetCmax()
        {
            var CmaxList = new List<double>();
            for (var i = 0; i < n; i++)
            {
                double numerator = 1;
                double denominator = 1;
                for (var j = 0; j < n; j++)
                {
                    numerator *= (matrix[i][j].m);
                    denominator *= matrix[i][j].u;
                }

                numerator = Math.Pow(numerator, 1.0 / (n));
                denominator = Math.Pow(denominator, 1.0 / (n));
                var result = numerator / denominator;
                CmaxList.Add(result);
            }

            return CmaxList.Max();
        }

        /// <summary>
        /// Each row's weight divides that row's geometric mean of each component by the sum over
        /// all rows of middle-value geometric means, then scales the lower part by Cmin and the
        /// upper by Cmax; with rows (1,1,1),(2,3,4) and (1/4,1/3,1/2),(1,1,1) the sum is √3+√(1/3)
        /// ≈ 2.309, so the middle weights are 0.75 and 0.25.
        /// </summary>
        private List<Triangular> SetW()
        {
            var wLists = new List<Triangular>();

            for (var i1 = 0; i1 < n; i1++)
            {
                var y_Tilda = new Triangular();

                double valueU = 0;

                // The normalising sum does not depend on i1, so every pass of the outer loop
                // computes the same value.
                for (var i = 0; i < n; i++)
                {
                    double tempU = 1;
                    for (var j = 0; j < n; j++)
                    {
                        tempU *= matrix[i][j].m;
                    }

                    tempU = Math.Pow(tempU, 1.0 / (n));
                    valueU += tempU;
                }

                // Cmin and Cmax must already be set here, which the constructor's call order
                // ensures.
                y_Tilda.l = Cmin;

                double lValue = 1;
                for (var i = 0; i < n; i++)
                {
                    lValue *= matrix[i1][i].l;
                }

                lValue = Math.Pow(lValue, 1.0 / (n));
                y_Tilda.l = y_Tilda.l * (lValue / valueU);

                double mValue = 1;
                for (var i = 0; i < n; i++)
                {
                    mValue *= matrix[i1][i].m;
                }

                mValue = Math.Pow(mValue, 1.0 / (n));
                y_Tilda.m = mValue / valueU;

                y_Tilda.u = Cmax;

                double uValue = 1;
                for (var i = 0; i < n; i++)
                {
                    uValue *= matrix[i1][i].u;
                }

                uValue = Math.Pow(uValue, 1.0 / (n));
                y_Tilda.u = y_Tilda.u * (uValue / valueU);
                wLists.Add(y_Tilda);
            }

            return wLists;
        }

        /// <summary>
        /// Compares judgement (i, j) with the fuzzy ratio of weights i and j: lower w_i.l / w_j.u
        /// against the judgement's l, middle w_i.m / w_j.m against m, upper w_i.u / w_j.l against
        /// u, returning the largest of the three absolute gaps.
        /// </summary>
        private double getMatrixElementMaxTuple(int i, int j)
        {
            var meList = new List<double>();
            double me = 0;
            me = Math.Abs(w[i].l / w[j].u - matrix[i][j].l);
            meList.Add(me);
            me = Math.Abs(w[i].m / w[j].m - matrix[i][j].m);
            meList.Add(me);
            me = Math.Abs(w[i].u / w[j].l - matrix[i][j].u);
            meList.Add(me);
            me = meList.Max();
            return me;
        }

        /// <summary>
        /// Builds the n×n table of element gaps, takes each row's maximum and then the maximum of
        /// those, which is the largest gap in the whole matrix.
        /// </summary>
        private double getMaximumMatrixValue()
        {
            var listMatrixValue = new double[n][];

            for (var i = 0; i < n; i++)
            {
                listMatrixValue[i] = new double[n];
                for (var j = 0; j < n; j++)
                {
                    listMatrixValue[i][j] = getMatrixElementMaxTuple(i, j);
                }
            }

            var maxInrows = new double[(listMatrixValue.Length)];
            for (var i = 0; i < listMatrixValue.Length; i++)
            {
                maxInrows[i] = listMatrixValue[i].Max();
            }

            return maxInrows.Max();
        }

        /// <summary>
        /// Chooses between two pairs of expressions in sigma by comparing sigma with
        /// (n/2)^(n/(n-2)), keeps the larger value of the chosen pair and returns its reciprocal;
        /// for n = 3 the threshold is 3.375, so sigma 9 takes the second branch, giving 9 −
        /// 9^(−4/3) ≈ 8.947 and 9^(4/3) − 9 ≈ 9.72, so C ≈ 1/9.72 ≈ 0.103.
        /// </summary>
        private double SetC()
        {
            var cMin = Math.Pow(n / (double)2, (double)n / (n - 2));
            var cValues = new List<double>();
            double c;
            if (sigma < cMin)
            {
                c = sigma - Math.Pow(sigma, (2.0 - 2.0 * n) / n);
                cValues.Add(c);
                c = Math.Pow(sigma, 2) *
                    (Math.Pow(2.0 / n, 2.0 / (n - 2)) - Math.Pow(2.0 / n, (double)n / (n - 2)));
                cValues.Add(c);
            }
            else if (sigma >= cMin)
            {
                c = sigma - Math.Pow(sigma, (2.0 - 2.0 * n) / n);
                cValues.Add(c);
                c = Math.Pow(sigma, (2.0 * n - 2) / n) - sigma;
                cValues.Add(c);
            }

            c = cValues.Max();
            c = 1 / c;

            return c;
        }

        public double CalculateFConsistency()
        {
            return I;
        }

        public byte IsFConsistent()//0: Error,1:consistent,2:inconsistent
        {
            if (I == 0)
                return 1;
            if (I > 0)
                return 2;
            return 0;
        }


        public ConsistencyRatio()
        {
        }

        /// <summary>
        /// The assignment order matters: n and matrix feed every step, SetW reads Cmin and Cmax,
        /// SetC reads sigma, and the final line reads w and C.
        /// </summary>
        public ConsistencyRatio(Triangular[][] matrix)
        {
            n = matrix.Length;
            this.matrix = matrix;
            Cmin = SetCmin();
            Cmax = SetCmax();
            w = SetW();
            sigma = 9;
            C = SetC();
            I = C * getMaximumMatrixValue();
        }
    }
}
