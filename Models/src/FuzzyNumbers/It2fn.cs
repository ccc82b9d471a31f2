/*
 * Represents a value as a pair of trapezoids, U and L, built either empty or from a term in
 * LinguisticMapper's table. Two values combine component-wise with + and *, and a double can scale
 * both parts. Equality and the >= and <= operators all go through GetRankingValue, so two values
 * with the same score count as equal even when their trapezoids differ.
 */
using System;
using System.Linq;

namespace Models.FuzzyNumbers
{
    public class It2fn
    {
        #region Property

        public Trapezoidal U { get; set; } //Upper
        public Trapezoidal L { get; set; } //lower
        #endregion        

        #region Ctors

        public It2fn()
        {
            U = new Trapezoidal();
            L = new Trapezoidal();
        }

        /// <summary>
        /// An unknown term throws.
        /// </summary>
        public It2fn(String linguisticVariable)
        {
            try
            {
                // A numeric string also parses here, even to an undefined enum value; if the table
                // has no such key, the lookup throws KeyNotFoundException, which this catch does
                // not handle.
                var key = (LinguisticVariable)Enum.Parse(typeof(LinguisticVariable), linguisticVariable);
                L = LinguisticMapper.It2fnLinguisticVariable[key].L;
                U = LinguisticMapper.It2fnLinguisticVariable[key].U;
            }
            catch (ArgumentException)
            {
                throw new Exception(string.Format(
                    "'{0}' is not a linguistic term for iterval type-2 fuzzy hesitant according to linguistic variable table",
                    linguisticVariable));
            }
        }

        /// <summary>
        /// A value missing from the table makes the dictionary lookup throw KeyNotFoundException.
        /// </summary>
        public It2fn(LinguisticVariable linguisticVariable)
        {
            L = LinguisticMapper.It2fnLinguisticVariable[linguisticVariable].L;
            U = LinguisticMapper.It2fnLinguisticVariable[linguisticVariable].U;
        }

        #endregion

        #region Operation

        #region Overloadin Sum Operator

        /// <summary>
        /// Adds upper to upper and lower to lower through Trapezoidal's own + operator; the *
        /// operator below pairs the parts the same way, and both throw before any work if either
        /// side is null.
        /// </summary>
        public static It2fn operator +(It2fn A1, It2fn A2)
        {
            if (A1 == null || A2 == null)
            {
                throw new Exception(
                    "One or Both input numbers are null");
            }

            It2fn temp = new It2fn
            {
                U = A1.U + A2.U,
                L = A1.L + A2.L
            };
            return temp;
        }

        #endregion

        #region Overloadin Product Operator

        public static It2fn operator *(It2fn A1, It2fn A2)
        {
            if (A1 == null || A2 == null)
            {
                throw new Exception(
                    "One or Both input numbers are null");
            }

            var temp = new It2fn
            {
                U = A1.U * A2.U,
                L = A1.L * A2.L
            };
            return temp;
        }

        #endregion

        #region Overloadin (double * Algeabric) Operator

        /// <summary>
        /// Scales both trapezoids by k through Trapezoidal's double-times-trapezoid operator; this
        /// class declares only the k * value form.
        /// </summary>
        public static It2fn operator *(double k, It2fn A1)
        {
            if (A1 == null)
            {
                throw new Exception(
                    "A1 input number is null");
            }

            var temp = new It2fn
            {
                U = k * A1.U,
                L = k * A1.L
            };
            return temp;
        }

        #endregion

        #endregion

        /// <summary>
        /// The larger S(A˜(h)), the larger interval type-2 fuzzy hesitant number A˜(h) will
        /// be.
        /// </summary>
        public double GetRankingValue()
        {
            // Uses only U.X for the midpoint of the upper support. For the "m" entry:
            // (0.32+0.65)/2 plus the H total 2+1.6 gives 0.485+3.6, times the X total 3.92
            // divided by 8, about 2.00.
            var value = ((U.X.First() + U.X.Last()) / 2 + (U.H.Sum() + L.H.Sum())) * ((U.X.Sum() + L.X.Sum()) / 8);
            return value;
        }

        /// <summary>
        /// Equality means exactly equal ranking values as doubles, so no tolerance is applied to
        /// rounding differences.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            It2fn it2fnObj = obj as It2fn;
            if (it2fnObj == null)
                return false;
            else
            {
                if (GetRankingValue() == it2fnObj.GetRankingValue())
                    return true;
                else return false;
            }
        }

        /// <summary>
        /// Chosen over the object overload when the argument is typed It2fn, and applies the same
        /// exact ranking comparison.
        /// </summary>
        public bool Equals(It2fn it2fn)
        {
            // If parameter is null return false:
            if ((object)it2fn == null)
            {
                return false;
            }

            // Return true if the fields match:
            return GetRankingValue() == it2fn.GetRankingValue();
        }


        /// <summary>
        /// Prints the lower trapezoid first and then the upper, as (L,U), using Trapezoidal's
        /// ToString.
        /// </summary>
        public override string ToString()
        {
            return string.Format("({0},{1})", L.ToString(), U.ToString());
        }

        /// <summary>
        /// Both ordering operators compare ranking values, and a null operand throws
        /// NullReferenceException when its ranking value is read.
        /// </summary>
        public static bool operator >=(It2fn A1, It2fn A2)
        {
            if (A1.GetRankingValue() >= A2.GetRankingValue())
                return true;
            return false;
        }

        public static bool operator <=(It2fn A1, It2fn A2)
        {
            if (A1.GetRankingValue() <= A2.GetRankingValue())
                return true;
            return false;
        }
    }
}
