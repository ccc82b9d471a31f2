/*
 * Holds a hesitant set of interval type-2 fuzzy numbers and does arithmetic, ranking and
 * comparison on it. Sets are filled either directly or by parsing term names through
 * LinguisticMapper. The operators route through the two OperatingExecuter overloads, which call
 * GetSum, GetProduct or GetPower for each degree or each pair of degrees. Those helpers split each
 * It2fn into its upper and lower trapezoid and pass them to Trapezoidal with the set's NormType.
 * Ranking averages the It2fn ranking values, and CompleteReciprocalMatrix uses Pow(-1, ...) to
 * fill the lower triangle of a comparison matrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Models.FuzzyNumbers
{
    /// <summary>
    /// Hesitant set of It2fn values. A is an alias for MembershipDegrees.
    /// </summary>
    public class It2hfn
    {
        /// <summary>
        /// Degrees keep their insertion order and duplicates are kept; the operators read this list
        /// by index.
        /// </summary>
        public List<It2fn> MembershipDegrees { get; set; }
        /// <summary>
        /// Passed to every Trapezoidal call; the binary operators require both operands to have the
        /// same value.
        /// </summary>
        public NormType NormType { get; set; }

        public List<It2fn> A
        {
            get { return MembershipDegrees; }
            set { MembershipDegrees = value; }
        }

        #region Ctors

        public It2hfn()
        {
            MembershipDegrees = new List<It2fn>();
            NormType = NormType.Algebraic;
        }

        /// <summary>
        /// Parses a form like "{l,m}" or "{l, m}" by term name; an unknown term throws.
        /// </summary>
        public It2hfn(string strIt2hfn)
        {
            MembershipDegrees = new List<It2fn>();
            NormType = NormType.Algebraic;
            // Braces are removed wherever they appear and the rest is split on commas, so "{l,m}"
            // gives the terms "l" and "m". "{}" gives one empty term, which Enum.Parse rejects, so
            // it throws.
            var terms = strIt2hfn.Replace("{", "").Replace("}", "").Split(',').ToList();
            terms.ForEach(current =>
            {
                try
                {
                    // Trim removes the space after each comma, so "{l, m}" parses the same as
                    // "{l,m}".
                    var key = (LinguisticVariable)Enum.Parse(typeof(LinguisticVariable), current.Trim());
                    var linguisticVariable = LinguisticMapper.It2fnLinguisticVariable[key];
                    // Adds the shared table instance itself, not a copy.
                    MembershipDegrees.Add(linguisticVariable);
                }
                catch (ArgumentException)
                {
                    throw new Exception(string.Format(
                        "'{0}' is not a linguistic term for iterval type-2 fuzzy hesitant according to above table",
                        current));
                }
            });
        }

        #endregion

        #region Operation
        #region Overloading Operator
        public static It2hfn operator +(It2hfn A1, It2hfn A2)
        {
            return OperatingExecuter(A1, A2, '+');
        }

        /// <summary>
        /// Combines every pair, so the result holds Count1*Count2 degrees; two 2-element sets give
        /// 4. If either set is empty, the result is empty.
        /// </summary>
        private static It2hfn OperatingExecuter(It2hfn A1, It2hfn A2, char operation)
        {
            // The norm check runs before the loops, so mismatched norms throw even when one of the
            // sets is empty.
            if (A1.NormType != A2.NormType)
                throw new Exception(
                    "Error: Add => One or Both input numbers are normType do not match");
            // The result gets the constructor's Algebraic norm. A1's norm is used only to compute
            // the elements.
            var temp = new It2hfn();
            var normType = A1.NormType;
            // A1 is the outer loop, so the result is ordered by A1 first: {a,b} and {c,d} give
            // a∘c, a∘d, b∘c, b∘d.
            for (var i = 0; i < A1.MembershipDegrees.Count; i++)
                for (var j = 0; j < A2.MembershipDegrees.Count; j++)
                {
                    var it2fn = new It2fn();
                    // An operation character not handled by the switch adds a default It2fn.
                    switch (operation)
                    {
                        case '+':
                            it2fn = GetSum(A1.MembershipDegrees[i], A2.MembershipDegrees[j], normType);
                            break;
                        case '*':
                            it2fn = GetProduct(A1.MembershipDegrees[i], A2.MembershipDegrees[j], normType);
                            break;
                    }
                    temp.MembershipDegrees.Add(it2fn);
                }
            return temp;
        }

        /// <summary>
        /// Applies n element by element; 'p' raises to the power n instead of scaling.
        /// </summary>
        private static It2hfn OperatingExecuter(double n, It2hfn A1, char operation)
        {
            var temp = new It2hfn();
            var normType = A1.NormType;
            // Gives one result per degree, so scaling or raising to a power keeps the count of the
            // input set.
            for (var i = 0; i < A1.MembershipDegrees.Count; i++)
            {
                var it2fn = new It2fn();
                switch (operation)
                {
                    case '*':
                        it2fn = GetProduct(n, A1.MembershipDegrees[i], normType);
                        break;
                    case 'p':
                        // Pow reaches here. CompleteReciprocalMatrix passes n = -1 to build the
                        // reciprocal entries.
                        it2fn = GetPower(n, A1.MembershipDegrees[i], normType);
                        break;
                }

                temp.MembershipDegrees.Add(it2fn);
            }
            return temp;
        }

        /// <summary>
        /// Raises the upper and lower trapezoids separately, each with the same norm.
        /// </summary>
        private static It2fn GetPower(double n, It2fn it2fn, NormType normType)
        {
            if (it2fn == null)
                throw new Exception(
                    "Error: GetPower =>  input number if null");

            var temp = new It2fn();
            temp.U = Trapezoidal.GetPower(n, it2fn.U, normType);
            temp.L = Trapezoidal.GetPower(n, it2fn.L, normType);
            return temp;
        }

        /// <summary>
        /// Scalar product: the upper and lower trapezoids are each scaled by n.
        /// </summary>
        private static It2fn GetProduct(double n, It2fn it2fn, NormType normType)
        {
            if (it2fn == null)
                throw new Exception(
                    "Error: GetProduct => One or Both input numbers are null");

            var temp = new It2fn();
            temp.U = Trapezoidal.GetProduct(n, it2fn.U, normType);
            temp.L = Trapezoidal.GetProduct(n, it2fn.L, normType);
            return temp;
        }

        /// <summary>
        /// Pairwise product of two It2fn values, taken part by part (upper with upper, lower with
        /// lower).
        /// </summary>
        private static It2fn GetProduct(It2fn it2fn1, It2fn it2fn2, NormType normType)
        {
            if ((it2fn1 == null) || (it2fn2 == null))
                throw new Exception(
                    "Error: GetSum => One or Both input numbers are null");

            var temp = new It2fn();
            temp.U = Trapezoidal.GetProduct(it2fn1.U, it2fn2.U, normType);
            temp.L = Trapezoidal.GetProduct(it2fn1.L, it2fn2.L, normType);

            return temp;
        }

        /// <summary>
        /// Pairwise sum of two It2fn values, taken part by part (upper with upper, lower with
        /// lower).
        /// </summary>
        private static It2fn GetSum(It2fn it2fn1, It2fn it2fn2, NormType normType)
        {
            if ((it2fn1 == null) || (it2fn2 == null))
                throw new Exception(
                    "Error: GetSum => One or Both input numbers are null");

            var temp = new It2fn();
            temp.U = Trapezoidal.GetSum(it2fn1.U, it2fn2.U, normType);
            temp.L = Trapezoidal.GetSum(it2fn1.L, it2fn2.L, normType);

            return temp;
        }


        /// <summary>
        /// product operation
        /// </summary>
        public static It2hfn operator *(It2hfn A1, It2hfn A2)
        {
            return OperatingExecuter(A1, A2, '*');
        }

        /// <summary>
        /// number * algebraic product
        /// </summary>
        public static It2hfn operator *(double n, It2hfn A1)
        {
            // Goes through the scalar overload, so the result has as many degrees as A1.
            return OperatingExecuter(n, A1, '*');
        }
        #endregion
        /// <summary>
        /// comparison laws
        /// </summary>
        public double GetRankingValue()
        {
            // Same value as GetScore. Both names exist so callers can use either.
            return GetScore();
        }

        /// <summary>
        /// comparison laws
        /// </summary>
        public double GetScore()
        {
            // The score is the mean of the degrees' ranking values. Two degrees ranked 2.0 and 1.0
            // give 3.0 / 2 = 1.5.
            var result = 0.0;
            MembershipDegrees.ForEach(current =>
            {
                result += current.GetRankingValue();
            });

            // An empty set adds nothing in the loop and then throws here, before the division.
            if (MembershipDegrees.Count == 0)
                throw new Exception("Error: It2hfn => MembershipDegree number is 0");
            result /= MembershipDegrees.Count();
            return result;
        }

        #region Comparison
        /// <summary>
        /// comparison >=
        /// </summary>
        public static bool operator >=(It2hfn A1, It2hfn A2)
        {
            // Compares the average scores only, so two sets with different degrees but equal means
            // satisfy both >= and <=.
            if (A1.GetScore() >= A2.GetScore())
                return true;
            return false;
        }

        /// <summary>
        /// comparison <=
        /// </summary>
        public static bool operator <=(It2hfn A1, It2hfn A2)
        {
            if (A1.GetScore() <= A2.GetScore())
                return true;
            return false;
        }
        #endregion
        /// <summary>
        /// Calculate Weighted Average Method
        /// </summary>
        public static It2hfn GetWeightedAverage(List<double> w, List<It2hfn> it2hfns)
        {
            // Checks three things in order: every weight is non-negative, the weights sum to
            // within 1e-9 of 1, and there is one weight per set. For example, {0.5,0.5} passes,
            // but {0.6,0.5} sums to 1.1 and throws.
            w.ForEach(current =>
            {
                if (current < 0)
                    throw new Exception(
                        "Error: It2fhn => for Calculate Weighted Average, All of W vector element must be >=0 ");
            });

            if (Math.Abs(w.Sum() - 1) > 1e-9)
                throw new Exception("Error: It2fhn => for Calculate Weighted Average W vector must be 1 bu it is " +
                                    w.Sum() + " Now");
            if (w.Count != it2hfns.Count)
                throw new Exception("Error: It2fhn => for Calculate Weighted Average W vector count (it is " +
                                    w.Count() + ") and Membership degrees count  (it is " +
                                    it2hfns.Count() + ") must be equal");
            // Scales a copy, so the caller's list keeps its values.
            it2hfns = new List<It2hfn>(it2hfns);
            // Each set is replaced in the copy by its weight times the set, using operator
            // *(double, It2hfn). Each scaled set keeps its own count.
            for (var i = 0; i < w.Count; i++)
            {
                it2hfns[i] = w[i] * it2hfns[i];
            }
            // A list extension that adds all items. The result's size is the product of the counts
            // of all the items.
            var temp = it2hfns.Sum();
            return temp;
        }
        /// <summary>
        /// A^n => Pow A
        /// </summary>
        public static It2hfn Pow(double n, It2hfn A1)
        {
            // Each degree is raised to the power n. The count and the NormType used for the
            // computation come from A1.
            return OperatingExecuter(n, A1, 'p');
        }
        #endregion

        /// <summary>
        /// Equal when the counts match and each degree matches a degree of the other by ranking value.
        /// </summary>
        public static bool operator ==(It2hfn A1, It2hfn A2)
        {
            // The casts to object stop this operator from calling itself. Two nulls are equal, and
            // exactly one null is not equal.
            if ((object)A1 == null || (object)A2 == null)
                return (object)A1 == (object)A2;
            if (A1.MembershipDegrees.Count != A2.MembershipDegrees.Count)
                return false;
            // Every pair (i, j) whose It2fn values have equal ranking values adds one entry. The
            // total number of such pairs is then compared with A1's count.
            var booleanList = new List<bool>();
            for (var i = 0; i < A1.MembershipDegrees.Count; i++)
            {
                for (var j = 0; j < A2.MembershipDegrees.Count; j++)
                {
                    if (A1.MembershipDegrees[i].Equals(A2.MembershipDegrees[j]))
                    {
                        booleanList.Add(true);
                    }
                }
            }

            if (booleanList.Count == A1.MembershipDegrees.Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same pair-counting as ==, with each result reversed: a null mismatch, a count
        /// mismatch or a pair total that differs from the count gives true.
        /// </summary>
        public static bool operator !=(It2hfn A1, It2hfn A2)
        {
            if ((object)A1 == null || (object)A2 == null)
                return (object)A1 != (object)A2;
            if (A1.MembershipDegrees.Count != A2.MembershipDegrees.Count)
                return true;

            var booleanList = new List<bool>();
            for (var i = 0; i < A1.MembershipDegrees.Count; i++)
            {
                for (var j = 0; j < A2.MembershipDegrees.Count; j++)
                {
                    if (A1.MembershipDegrees[i].Equals(A2.MembershipDegrees[j]))
                    {
                        booleanList.Add(true);
                    }
                }
            }

            if (booleanList.Count != A1.MembershipDegrees.Count)
            {
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            // Each degree appears as "(L,U)" from It2fn.ToString, joined by commas.
            var result = string.Join(",", MembershipDegrees.Select(current => current.ToString()));
            result = "{" + result + "}";
            return result;
        }

        /// <summary>
        /// get linguistic form of
        /// It2hfn
        /// </summary>
        public List<LinguisticVariable> GetLinguisticForm()
        {
            var oLinguisticVariable = new List<LinguisticVariable>();
            MembershipDegrees.ForEach(current =>
            {
                // Finds the term by a reverse lookup that uses It2fn.Equals, which compares
                // ranking values. The first table entry with an equal score wins. If no entry
                // matches, FirstOrDefault returns a default pair, whose Key is the enum's zero
                // value.
                var key = LinguisticMapper.It2fnLinguisticVariable.FirstOrDefault(v => v.Value.Equals(current)).Key;
                oLinguisticVariable.Add(key);
            });
            return oLinguisticVariable;
        }

        /// <summary>
        /// Show linguistic form of It2hfn
        /// </summary>
        public string ShowLinguisticForm()
        {
            var linguisticVariables = GetLinguisticForm();
            string result = string.Join(",", linguisticVariables.Select(current => current.ToString()));
            // The doubled braces in the format string print literal braces, so the result looks
            // like "{l,m}".
            result = string.Format("{{{0}}}", result);
            return result;
        }

        /// <summary>
        /// Complete reciprocal Matrix that has
        /// not trivial reciprocal attribute
        /// </summary>
        public static It2hfn[][] CompleteReciprocalMatrix(It2hfn[][] matrix)
        {
            // Works through the upper triangle row by row, and changes and returns the array that
            // was passed in. For n = 3 the pairs (0,1), (0,2) and (1,2) fill the cells (1,0),
            // (2,0) and (2,1).
            for (var i = 0; i < matrix.Length - 1; i++)
            {
                for (var j = (i + 1); j < matrix.Length; j++)
                {
                    // Rows below the current one may be null and are created with length n here.
                    // Row 0 must already exist, because it is read before any row is created.
                    if (matrix[j] == null)
                        matrix[j] = new It2hfn[matrix.Length];
                    // matrix[i][j] must be non-null, because Pow reads its degrees.
                    matrix[j][i] = Pow(-1, matrix[i][j]);
                }
            }

            // Runs after the triangle loop, so any value already on the diagonal is replaced.
            for (var i = 0; i < matrix.Length; i++)
            {
                // Diagonal cells are overwritten with the crisp lp value.
                matrix[i][i] = new It2hfn("{lp}");
            }
            return matrix;
        }
    }
}
