/*
 * Represents a triangular fuzzy number (l,m,u) derived from FuzzyNumber. The validating
 * constructor requires l<=m<=u, and every arithmetic operator builds its result through it, so an
 * out-of-order result throws. Numbers are parsed from "(l,m,u)" text, where parts may be
 * fractions. They are ranked by (l+4m+u)/6, which also drives CompareTo. Static helpers fill in a
 * pairwise matrix given only its upper triangle and pass it to ConsistencyRatio. They can also
 * split such a matrix into three double matrices.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Models.FuzzyNumbers
{
   public class Triangular:FuzzyNumber, IComparable<Triangular>
    {
        /// <summary>
        /// Built with an object initializer, so it skips the ordering check in the three-value
        /// constructor.
        /// </summary>
        public static readonly Triangular Default=new Triangular{l=0,m=0,u=0};
        public Triangular()
        {
        }
       public Triangular(double low,double middle,double upper)
       {
         
           // Equal bounds are allowed, e.g. (1,1,1); (3,2,1) throws.
           if (low <= middle && middle <= upper)
           {
               l = low;
               m = middle;
               u = upper;

           }
           else
           {
               throw new Exception("The input bounds for initializing Triangular fuzzy number is not correctly select l<=m<u");
           }
       }

       /// <summary>
       /// "(1/3,1/2,1)" yields l=0.333..., m=0.5, u=1. This path does no ordering check, and fewer
       /// than three comma parts throw IndexOutOfRangeException.
       /// </summary>
       public Triangular(string oString)
       {
           string[] split = oString.Split(new char[]{','});

           split[0] = split[0].Replace("(","");
           split[2] = split[2].Replace(")","");
           for (int i = 0; i < split.Length; i++)
           {
               if (split[i].Contains("/"))
               {
                   string[] inner = split[i].Split(new char[] {'/'});
                   double temp = (Convert.ToDouble(inner[0], CultureInfo.InvariantCulture)/Convert.ToDouble(inner[1], CultureInfo.InvariantCulture));
                   split[i] = temp.ToString(CultureInfo.InvariantCulture);
               }
           }

           l = Convert.ToDouble(split[0],CultureInfo.InvariantCulture);
           m = Convert.ToDouble(split[1], CultureInfo.InvariantCulture);
           u = Convert.ToDouble(split[2], CultureInfo.InvariantCulture);

       }

       public override string ToString()
       {
           return string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", l, m, u);
       }

       public double l { get; set; }
       public double m { get; set; }
       public double u { get; set; }

       /// <summary>
       /// Rises linearly from 0 at l to 1 at m and falls back to 0 at u, e.g. (1,2,4) at x=3 gives
       /// (4-3)/2 = 0.5.
       /// </summary>
       public double Membership(double x)
       {
           if (x < l || x > u) return 0;
           else if (l <= x && x <= m) return ((x - l) / (m - l));
           else if (m <= x && x <= u) return ((u - x) / (u - m));
           else return 0;
       }

       /// <summary>
       /// Endpoints add pairwise, e.g. (1,2,3)+(2,3,4) gives (3,5,7).
       /// </summary>
       public static Triangular operator +(Triangular a1,Triangular a2)
       {
           double newL = a1.l + a2.l;
           double newM = a1.m + a2.m;
           double newU = a1.u + a2.u;
           Triangular newTriangular = new Triangular(newL, newM, newU);
           return newTriangular;
       }

       public static Triangular operator *(Triangular a1, Triangular a2)
       {
           // All six bounds must be strictly positive, so zero or negative inputs throw before
           // multiplying.
           if (!(a1.l > 0 && a2.l > 0 && a1.m > 0 && a2.m > 0 && a1.u > 0 && a2.u > 0))
               throw new Exception("the input fuzzy number does not match the rules for multiplication of two fuzzy number");

           double newL = a1.l*a2.l;
           double newM = a1.m*a2.m;
           double newU = a1.u*a2.u;
           Triangular newTriangular = new Triangular(newL, newM, newU);
           return newTriangular;
       }

       /// <summary>
       /// n must be zero or positive, because a negative n reverses the order and the constructor
       /// throws.
       /// </summary>
       public static Triangular operator *(double n, Triangular a)
       {
           double newL = a.l*n;
           double newM = a.m*n;
           double newU = a.u*n;
           Triangular newTriangular = new Triangular(newL, newM, newU);
           return newTriangular;
       }

       public static Triangular operator -(Triangular a1, Triangular a2)
       {
           // Opposite bounds are subtracted to keep the result widest, e.g. (2,3,4)-(1,1,2) gives
           // (0,2,3).
           double newL = a1.l - a2.u;
           double newM = a1.m - a2.m;
           double newU = a1.u - a2.l;
           Triangular newTriangular = new Triangular(newL, newM, newU);
           return newTriangular;
       }

       public static Triangular operator /(Triangular a1, Triangular a2)
       {
           if (!(a1.l > 0 && a2.l > 0 && a1.m > 0 && a2.m > 0 && a1.u > 0 && a2.u > 0))
               throw new Exception("the input fuzzy number does not match the rules for division of two fuzzy number");

           // Divides by opposite bounds, e.g. (2,4,6)/(1,2,3) gives (2/3,2,6).
           double newL = a1.l/a2.u;
           double newM = a1.m/a2.m;
           double newU = a1.u/a2.l;
           Triangular newTriangular = new Triangular(newL, newM, newU);
           return newTriangular;
       }
        /// <summary>
        /// Reciprocals swap ends, e.g. (1,2,4) becomes (0.25,0.5,1); this is the mirror value used
        /// to complete pairwise matrices.
        /// </summary>
        public Triangular Inverse()
        {
            double newL = 1 / u;
            double newM = 1 / m;
            double newU = 1 / l;
            Triangular newTriangular = new Triangular(newL, newM, newU);
            return newTriangular;
        }

       /// <summary>
       /// Uses only the argument, not this instance; (1,2,4) gives 13/6, about 2.167.
       /// </summary>
       public double Defuzzify(Triangular input)
       {
           return ((input.l + (4 * input.m) + input.u) / 6);
       }

       public double Defuzzify()
       {
           return ((l + (4 * m) + u)/6);
       }

       public double GetRankingValue()
       {
           return Defuzzify();
       }

       /// <summary>
       /// Orders by ranking value, as TriangularCalculator.Compare does.
       /// </summary>
       public int CompareTo(Triangular other)
       {
           // A null other counts as smaller, so this instance sorts after it.
           return other == null ? 1 : GetRankingValue().CompareTo(other.GetRankingValue());
       }

       #region Extra Functions 
       /// <summary>
       /// Cells are joined with ";" and rows with "#", so a null cell throws
       /// NullReferenceException.
       /// </summary>
       public static string ToStringMatrix(Triangular[][] matrix)
       {
           string[] matrixRows = new string[matrix.Length];
           for (int i = 0;i<matrix.Length;i++)
           {
                string[] stringNumbers = new string[matrix[i].Length];
                for (int j = 0; j < matrix[i].Length; j++)
               {
                  stringNumbers[j] = matrix[i][j].ToString();
               }
               matrixRows[i] = string.Join(";", stringNumbers);
           }
           return string.Join("#", matrixRows);
       }

       public static double GetConsistencyRatio(Triangular[][] matrix)
       {
           // tempMatrix is the same array as matrix, so completing it changes the caller's matrix.
           Triangular[][] tempMatrix=matrix;

           if (IsReciprocal(tempMatrix))
           {
               tempMatrix=CompleteReciprocalMatrix(matrix);
           }

           ConsistencyRatio cr=new ConsistencyRatio(tempMatrix);

           double result = cr.CalculateFConsistency();

           return result;
       }

       /// <summary>
       /// Fills the lower triangle in place with inverses of the upper cells and sets the diagonal
       /// to (1,1,1); row 0 and every upper cell must be set.
       /// </summary>
       public static Triangular[][] CompleteReciprocalMatrix(Triangular[][] matrix)
       {
           for (int i = 0; i < matrix.Length - 1;i++ )
           {
               for (int j = i+1; j < matrix.Length;j++)
               {
                   if (matrix[j] == null) matrix[j] = new Triangular[matrix.Length];
                   matrix[j][i] = matrix[i][j].Inverse();
               }
           }

           for (int i = 0; i < matrix.Length; i++)
           {
               matrix[i][i] = new Triangular(1, 1, 1);
           }
           return matrix;
       }

       /// <summary>
       /// Returns true only when every cell on or below the diagonal is missing, which is
       /// n(n-1)/2+n cells, e.g. 6 for n=3.
       /// </summary>
       private static bool IsReciprocal(Triangular[][] matrix)
       {
           int count = 0;
           for (int i = 0; i < matrix.Length; i++)
           {
               // Cells below the diagonal, the last row's included; the diagonal is counted by the
               // second loop.
               for (int j = 0; j < i; j++)
               {
                   if (matrix[i] == null || matrix[i][j] == null) count++;
               }
           }

           for (int i = 0; i < matrix.Length; i++)
           {
               // Only the last row may be wholly null; a null earlier row throws
               // NullReferenceException at matrix[i][i].
               if (matrix[i] == null && i == matrix.Length-1) count++;
               else
               {
                   if (matrix[i][i] == null) count++;
               }
           }
           

           if (count == ((matrix.Length * (matrix.Length-1))/2)+matrix.Length)
               return true;
           else
               return false;
       }

       /// <summary>
       /// Delegates to the constructor, which also completes the caller's matrix in place.
       /// </summary>
       public static SeparatedReciprocalTriangularMatrix SeparatedReciprocalTriangularMatrix(Triangular[][] matrix)
       {
           SeparatedReciprocalTriangularMatrix result = new SeparatedReciprocalTriangularMatrix(matrix);
           return result;
       }

     
       #endregion  
    }
}
