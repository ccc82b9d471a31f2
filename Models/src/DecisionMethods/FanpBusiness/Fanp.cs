using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Data;
using MLApp;
using System.Runtime.InteropServices;

namespace Models.DecisionMethods.FanpBusiness
{
    public class OuterDependencyItem<T>
    {
        public OuterDependencyItem()
        {
        }

        public int ClusterNumber { get; set; }
        public string ClusterName { get; set; }
        /// <summary>
        /// Nếu số lượng outer dependency item trong cluster là [n] thì có [n] bộ ComparisonMatrixItems.
        /// Vậy, số lượng comparison matrix items ở một cluster bằng số lượng outer dependency item trừ đi chính nó (bằng 1)
        /// </summary>
        public List<ComparisonMatrixItem<T>> ComparisonMatrixItems { get; set; }

        /// <summary>
        /// Tạo outer dependency matrix từ ma trận priority vector
        /// (ma trận vector riêng chuẩn hóa viết theo cột) của các ComparisonMatrixItems
        /// </summary>
        public double[][] OuterDependencyMatrix
        {
            // Each priority vector becomes one column. For example, three items with vectors of
            // length 4 give a 4x3 matrix.
            get
            {
                // Rows are sized from the first item's priority vector, so every item's vector
                // must share that length and the list must not be empty.
                double[][] matrix = new double[ComparisonMatrixItems[0].PriorityVector.Length][];
                for (int i = 0; i < ComparisonMatrixItems[0].PriorityVector.Length; i++)
                {
                    matrix[i] = new double[ComparisonMatrixItems.Count];
                }

                for (int i = 0; i < ComparisonMatrixItems.Count; i++)
                {
                    for (int j = 0; j < ComparisonMatrixItems[i].PriorityVector.Length; j++)
                    {
                        matrix[j][i] = ComparisonMatrixItems[i].PriorityVector[j];
                    }
                }
                return matrix;
            }
        }

        public void ToStringOuterDependencyMatrix()
        {
            // One row for each priority-vector entry, one column for each comparison item.
            string[,] stringMatrix = new string[OuterDependencyMatrix.Length, ComparisonMatrixItems.Count];
            for (int i = 0; i < OuterDependencyMatrix.Length; i++)
            {
                for (int j = 0; j < ComparisonMatrixItems.Count; j++)
                {
                    stringMatrix[i, j] = OuterDependencyMatrix[i][j].ToString();
                }
            }
            ArrayPrinter.PrintToConsole(stringMatrix, "OuterDependencyMatrix " + ClusterName);
        }
    }

    public class Fanp<T>
    {
        public Fanp(List<Cluster<T>> oClusters)
        {
            InitSuperMatrix(oClusters);
            WriteToFile("InitSuperMatrix", SuperMatrix);
        }

        public double[][] SuperMatrix { get; set; }
        public double[][] LimitSuperMatrix { get; set; }

        /// <summary>
        /// The clusters are placed from the top of the supermatrix downward. Cluster a's block
        /// rows follow the rows of the clusters before it, in the same order as its columns.
        /// </summary>
        private void InitSuperMatrix(List<Cluster<T>> oClusters)
        {
            int superMatrixSize = 0;
            for (int i = 0; i < oClusters.Count; i++)
            {
                superMatrixSize += oClusters[i].Items.Count;
            }
            SuperMatrix = new double[superMatrixSize][];
            for (int i = 0; i < SuperMatrix.Length; i++)
            {
                SuperMatrix[i] = new double[superMatrixSize];
            }
            int row, column;
            // Row starts at the first index, and each row of a block is written at row + i with i
            // increasing. Row x of a block therefore lands x rows below the block's base row.
            row = 0;
            for (int a = 0; a < oClusters.Count; a++)
            {
                column = 0;
                for (int b = 0; b < oClusters.Count; b++)
                {
                    if (a == b)
                    {
                        // A cluster without an inner dependency matrix leaves its diagonal block
                        // at zero. Its width is still skipped so later blocks stay aligned.
                        if (oClusters[b].InnerDependencyMatrix != null)
                        {
                            int i = 0;
                            for (int x = 0; x < oClusters[b].InnerDependencyMatrix.Length; x++)
                            {
                                for (int y = 0; y < oClusters[b].InnerDependencyMatrix.Length; y++)
                                {
                                    SuperMatrix[row + i][column + y] = oClusters[b].InnerDependencyMatrix[x][y];
                                }
                                i++;
                            }
                        }
                        column += oClusters[b].Items.Count;
                    }
                    else
                    {
                        // The lookup matches ClusterNumber against the list position b, so cluster
                        // numbers must be zero-based list indices. If there is no match, the block
                        // stays zero.
                        var temp = oClusters[a].OuterDependencyItems.Where(current => current.ClusterNumber == b).FirstOrDefault();
                        if (temp != null)
                        {
                            if (temp.OuterDependencyMatrix != null)
                            {
                                int i = 0;
                                // The outer matrix is read with cluster a's item count as rows and
                                // cluster b's as columns. It must be at least that large.
                                for (int x = 0; x < oClusters[a].Items.Count; x++)
                                {
                                    for (int y = 0; y < oClusters[b].Items.Count; y++)
                                    {
                                        SuperMatrix[row + i][column + y] = temp.OuterDependencyMatrix[x][y];
                                    }
                                    i++;
                                }
                            }
                        }

                        column += oClusters[b].Items.Count;
                    }
                }
                // This moves the base row down past cluster a's rows so the next cluster's block
                // sits directly below.
                row += oClusters[a].Items.Count;
            }
        }

        public void WriteToFile(string fileName, double[][] matrix)
        {
            // This assumes a square matrix, since the column count is taken from the row count.
            string[,] stringMatrix = new string[matrix.Length, matrix.Length];
            for (int i = 0; i < matrix.Length; i++)
            {
                for (int j = 0; j < matrix.Length; j++)
                {
                    stringMatrix[i, j] = matrix[i][j].ToString();
                }
            }
            ArrayPrinter.PrintToConsole(stringMatrix, fileName);
        }

        public void LimitFromSuperMatrix()
        {
            // This creates the numeric engine through its COM class id. A missing registration
            // fails here.
            Type ObjType = Marshal.GetTypeFromCLSID(new Guid("F395F0B0-39A1-4039-98A1-B55DB2E27C2D"));
            MLApp.MLApp matlab = (MLApp.MLApp)Activator.CreateInstance(ObjType);

            string path = AppDomain.CurrentDomain.BaseDirectory;
            // Single quotes are doubled so the path stays a valid quoted engine string.
            matlab.Execute("cd('" + path.Replace("'", "''") + "')");

            matlab.Execute("clear");
            string tmpStr;
            string st = ToStringSuperMatrix();
            // Values are joined with commas and rows with semicolons, which gives engine matrix
            // literal syntax.
            st = "initSuperMatrix=[" + st + "]";
            matlab.Execute(st);

            // This is the power argument handed to powerMethod together with the supermatrix.
            string power = "p=1000";
            matlab.Execute(power);

            //dùng hàm [ limitSuperMatrix,unitSuperMatrix,count ] = powerMethod( initSuperMatrix,p)

            string cmdLimit = "[ limitSuperMatrix,unitSuperMatrix,count ] = powerMethod( initSuperMatrix,p )";
            matlab.Execute(cmdLimit);
            // to hiển thị limitSuperMatrix lên console
            tmpStr = matlab.Execute("limitSuperMatrix");
            // The parsing depends on the engine's console layout: the header line and blank lines.
            // A change in output format breaks double.Parse.
            tmpStr = tmpStr.Replace("\nlimitSuperMatrix =\n\n   ", "").Replace("\n\n", "");
            string[] rowsInMatrix = tmpStr.Split('\n');
            LimitSuperMatrix = new double[rowsInMatrix.Length][];
            for (int i = 0; i < rowsInMatrix.Length; i++)
            {
                // Columns are split on runs of spaces, whatever gap a cell prints with.
                string[] colsInRow = rowsInMatrix[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                LimitSuperMatrix[i] = Array.ConvertAll(colsInRow, s => double.Parse(s, CultureInfo.InvariantCulture));
            }

            WriteToFile("LimitSuperMatrix", LimitSuperMatrix);
        }

        private string ToStringSuperMatrix()
        {
            string[] rowInSuperMatrix = new string[SuperMatrix.Length];
            for (int i = 0; i < SuperMatrix.Length; i++)
            {
                // The "R" format with the invariant culture keeps full round-trip precision and a
                // dot decimal separator in the command text.
                rowInSuperMatrix[i] = String.Join(",", SuperMatrix[i].Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
            }
            string result = string.Join(";", rowInSuperMatrix);
            return result;
        }
    }
}
