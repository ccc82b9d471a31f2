/*
 * Splits a square pairwise matrix of triangular numbers into three plain double matrices holding
 * the lower, middle and upper values. The constructor first completes the input in place. Each
 * lower cell becomes the inverse of its mirrored upper cell, and the diagonal becomes (1,1,1). The
 * caller's jagged array is therefore changed. The static ToString writes any of the three matrices
 * as text.
 */
using System.Globalization;
using System.Linq;

namespace Models.FuzzyNumbers
{
   public class SeparatedReciprocalTriangularMatrix
    {
        public SeparatedReciprocalTriangularMatrix()
        {
        }

        public SeparatedReciprocalTriangularMatrix(Triangular[][] matrix)
        {
            // Needs row 0 and every cell above the diagonal to be set, because Inverse is called
            // on each matrix[i][j] with j greater than i.
            for (int i = 0; i < matrix.Length - 1; i++)
            {
                for (int j = i + 1; j < matrix.Length; j++)
                {
                    // A missing row below row 0 is created here at full width, so the input may
                    // carry only its upper triangle.
                    if (matrix[j] == null) matrix[j] = new Triangular[matrix.Length];
                    matrix[j][i] = matrix[i][j].Inverse();
                }
            }

            for (int i = 0; i < matrix.Length; i++)
            {
                // The diagonal is set after the mirror pass, so it overwrites whatever the input
                // held there.
                matrix[i][i] = new Triangular(1, 1, 1);
            }

             
            l = new double[matrix.Length][];
            m=new double[matrix.Length][];
            u=new double[matrix.Length][];


            for (int i = 0; i < matrix.Length; i++)
            {
                l[i] = new double[matrix[i].Length];
                m[i] = new double[matrix[i].Length];
                u[i] = new double[matrix[i].Length];
                for (int j = 0; j < matrix[i].Length; j++)
                {
                    // Any cell still null is written as 0 in all three matrices.
                    if (matrix[i][j] != null)
                    {
                        l[i][j] = matrix[i][j].l;
                        m[i][j] = matrix[i][j].m;
                        u[i][j] = matrix[i][j].u;
                    }
                    else
                    {
                        l[i][j] = 0;
                        m[i][j] = 0;
                        u[i][j] = 0;
                    }
                }
            }
        }

        public double[][] l { get; set; }
        public double[][] m { get; set; }
        public double[][] u { get; set; }


        /// <summary>
        /// Writes cells with "," and rows with ";", e.g. {{1,2},{0.5,1}} becomes "1,2;0.5,1".
        /// </summary>
        public static string ToString(double[][] matrix)
        {
            string[] matrixRows = new string[matrix.Length];
            for (int i = 0; i < matrix.Length; i++)
            {
                string[] stringNumbers = new string[matrix[i].Length];
                for (int j = 0; j < matrix[i].Length; j++)
                {
                    stringNumbers[j] = matrix[i][j].ToString(CultureInfo.InvariantCulture);
                }
                matrixRows[i] = string.Join(",", stringNumbers);
            }
            return string.Join(";", matrixRows);
        }

        public override string ToString()
        {
            // Returns the base object text rather than the matrices; use the static overload for
            // their contents.
            return base.ToString();
        }
    }
}
