using System.Collections.Generic;
using System.Linq;
using Models.FuzzyNumbers;
using MathNet.Numerics.LinearAlgebra.Double;
using Utility;

namespace Models.DecisionMethods
{
    public class Vikor
    {
        /// <summary>
        /// The steps run in a fixed order because each one reads the lists filled by the step
        /// before it. D must be rectangular, with one row per alternative and one column per
        /// criterion. W needs at least as many entries as D has columns.
        /// </summary>
        public Vikor(List<double> W, Triangular[][] D, double V)
        {
            this.W = W;
            this.D = D;
            NumOfAlternative = D.Length;
            NumOfCriteria = D[0].Length;
            this.V = V;
            Fp = new List<Triangular>();
            Fn = new List<Triangular>();
            // Fp and Fn are pre-filled to W.Count entries so that the loop below can assign by
            // index.
            for (int j = 0; j < this.W.Count; j++)
            {
                Fp.Add(new Triangular(0, 0, 0));
                Fn.Add(new Triangular(0, 0, 0));
            }
            S = new List<Triangular>();
            R = new List<Triangular>();
            Q = new List<Triangular>();
            CalculateIdealAndNadir();
            CalculateNormalizedFuzzyDiffirence();
            CalculateS();
            CalculateR();
            CalculateQ();
            Defuzify();
        }
        public List<double> W { get; set; }
        public Models.FuzzyNumbers.Triangular[][] D { get; set; }
        public double V { get; set; }
        public List<Models.FuzzyNumbers.Triangular> Fp { get; set; }
        public List<Models.FuzzyNumbers.Triangular> Fn { get; set; }
        public int NumOfCriteria { get; set; }
        public int NumOfAlternative { get; set; }

         /// <summary>
        /// first calculate fbj +  == max(Dbj) and fbj - == min(Dbj)
        /// where Dbj = { d1j ,d2j ...dmj}
        /// j = 1,2,...,n
        /// </summary>
        private void CalculateIdealAndNadir()
        {
            for (int j = 0; j < NumOfCriteria; j++)
            {
                var col = new List<Triangular>();
                for (int i = 0; i < NumOfAlternative; i++)
                {
                    col.Add(D[i][j]);
                }
                // A positive weight treats the criterion as a benefit, so its best value is the
                // maximum. A zero or negative weight treats it as a cost, so the ideal and nadir
                // swap.
                if(W[j] > 0)
                {
                    // Max and Min on Triangular rely on the ordering that Triangular defines.
                    Fp[j] = col.Max();
                Fn[j] = col.Min();
                }
                else
                {
                    Fp[j] = col.Min();
                    Fn[j] = col.Max();
                }
                
            }

        }
         /// <summary>
        /// calaculate normalized fuzzy difference
        /// fbj + - fbj - == max(Dbj) and fbj - == min(Dbj)
       /// where Dbj = { d1j ,d2j ...dmj}
       /// j = 1,2,...,n
        /// </summary>
        public Models.FuzzyNumbers.Triangular[][] d { get; set; }
        public void CalculateNormalizedFuzzyDiffirence()
       {
         d = new Triangular[NumOfAlternative][];
           for(int i = 0; i < NumOfAlternative; i++)
           {
               d[i] = new Triangular[NumOfCriteria];

               for(int j = 0; j < NumOfCriteria; j++)
               {
                   if(W[j] > 0)
                   {
                       // The gap to the ideal is divided by the full spread of that column. For
                       // example, with Fp.u = 9 and Fn.l = 1 the factor is 1/8. If every value in
                       // a column is the same point, this divides by zero.
                       d[i][j] = (1 / (Fp[j].u - Fn[j].l)) * (Fp[j] - D[i][j]);
                   }
                   else
                   {
                        // For a cost criterion the subtraction is reversed, so a value farther
                        // from the ideal still gives a larger distance.
                        d[i][j] = (1 / (Fn[j].u - Fp[j].l)) * (D[i][j] - Fp[j]);
                   }
                   
               }
           }

       }

        /// <summary>
        /// calculate s(Ai), i = 1,2,3..m which is a sum of matrics column
        /// </summary>
        public List<Models.FuzzyNumbers.Triangular> S { get; set; }
        public void CalculateS()
        {
            for(int i = 0; i < NumOfAlternative; i++)
            {
           // Each S value starts from a zero triangle and adds up the weighted distances across
           // all criteria; the weight's sign only marks a cost criterion.
           var temp = new Models.FuzzyNumbers.Triangular(0,0,0);
                for (int j = 0; j < NumOfCriteria; j++)
                {
                    temp += System.Math.Abs(W[j]) * d[i][j];
                }
                S.Add(temp);
            }
        }
        /// <summary>
        /// calculate r(Ai), i = 1,2,3..m which is a max of matrix rows
        /// </summary>
        public List<Models.FuzzyNumbers.Triangular> R { get; set; }
        public void CalculateR()
        {
            for (int i = 0; i < NumOfAlternative; i++)
            {
                var col = new List<Triangular>();
                for (int j = 0; j < NumOfCriteria; j++)
                {
                    col.Add(System.Math.Abs(W[j]) * d[i][j]);
                }

                // R is the largest single weighted distance, taking the worst criterion for each
                // alternative.
                var max = col.Max();

                R.Add(max);
            }
        }
        /// <summary>
        /// Q(Ai) = v[Si - min(Si) / max(Si) - min(Si)] + (1-v)x [ri - min(ri) / max(ri) - min(ri)]
        /// </summary>
        public List<Models.FuzzyNumbers.Triangular> Q { get; set; }
        public void CalculateQ()
        {
            var minS = S.Min();

            var maxS = S.Max();
          
            var minR = R.Min();
           
            var maxR = R.Max();
           
            for (int i = 0; i < NumOfAlternative; i++)
            {
                // V balances the group utility S against the individual regret R. For example, V =
                // 0.5 weights them equally. When all S or all R values are identical, the spread
                // is zero and the result divides by zero.
                Triangular q = (V * (1/(maxS.u - minS.l)) * (S[i] - minS)) + ((1-V) * (1/(maxR.u - minR.l)) * (R[i] - minR));
                Q.Add(q);

            }


        }
        /// <summary>
        /// contains defuzified values
        /// </summary>
        public List<double> DefuzifiedS { get; set; }
        public List<double> DefuzifiedR { get; set; }
        public List<double> DefuzifiedQ { get; set; }
        public void Defuzify()
        {
            
            // The crisp lists are rebuilt on each call from the current S, R and Q.
            DefuzifiedS = S.Defuzify();
            DefuzifiedR = R.Defuzify();
            DefuzifiedQ = Q.Defuzify();
        }
    }
}
