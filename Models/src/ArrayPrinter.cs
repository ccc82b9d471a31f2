using System;

namespace Models
{
    public static class ArrayPrinter
    {
        /// <summary>
        /// Writes the title, then each row of the matrix with its cells separated by tabs.
        /// </summary>
        public static void PrintToConsole(string[,] matrix, string title)
        {
            Console.WriteLine(title);
            for (int i = 0; i < matrix.GetLength(0); i++)
            {
                var row = new string[matrix.GetLength(1)];
                for (int j = 0; j < row.Length; j++)
                {
                    row[j] = matrix[i, j];
                }
                Console.WriteLine(string.Join("\t", row));
            }
        }
    }
}
