/*
 * Represents a trapezoidal fuzzy number as four points X and two heights H. The heights belong to
 * the left pair and the right pair. The number is parsed from and written to the text
 * "(x1,x2,x3,x4;h1,h2)". Operators and the norm-based sums, products and powers work point by
 * point. For two operands they keep the smaller height on each side, and scalar forms copy the
 * heights. GetSum, GetProduct and GetPower pick the algebraic or Eistein formula from NormType.
 * Ranking is the distance from the origin to a weighted centre point.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Models.FuzzyNumbers
{
   public class Trapezoidal
    {

       /// <summary>
       /// Starts with all points and heights at zero; the operators fill X and H afterwards.
       /// </summary>
       public Trapezoidal()
       {
           X = new double[4];
           H = new double[2];
       }
       /// <summary>
       /// "(1,2,3,4;1)" splits on ";" into "(1,2,3,4" and "1)", giving X=[1,2,3,4] and H=[1,1];
       /// text without ";" throws IndexOutOfRangeException when split1[1] is written.
       /// </summary>
       public Trapezoidal(string oString)
       {
           X=new double[4];
           H=new double[2];
           string[] split1 = oString.Split(new char[] { ';' });
           split1[0] = split1.First().Replace("(", "");
           split1[1] = split1.Last().Replace(")", "");
           // Each part may be a fraction such as "1/4"; fewer than four X parts throw
           // ArgumentOutOfRangeException in the loop below, and extra parts are ignored.
           List<string> xValues = split1.First().Split(new char[] { ',' }).ToList();
           List<string> hValues = split1.Last().Split(new char[] { ',' }).ToList();

           xValues = convertToNormalDoubleNumbers( xValues);
           hValues = convertToNormalDoubleNumbers(hValues);

           for (int i = 0; i < X.Length; i++)
           {
               if (xValues[i] != null)
               {
                   X[i] = Convert.ToDouble(xValues[i], CultureInfo.InvariantCulture);
               }
               else
               {
                    throw new Exception("Error: element " + i + "of trapezoidal number X values is not set."); 
               }
           }

             // A single height is copied so that it applies to both sides.
             if (hValues.Count == 1)
            {
                hValues.Add(hValues[0]);
            }
           for (int i = 0; i < H.Length; i++)
           {
               if (hValues[i] != null)
               {
                   double val=Convert.ToDouble(hValues[i], CultureInfo.InvariantCulture);

                   // A height outside [0,1], such as 1.2, throws instead of being clamped.
                   if (val >= 0.0 && val <= 1.0)
                   {
                      H[i]=val;
                   }
                    else
                   {
                       throw new Exception("Error: element " + i + "of trapezoidal number H values is out of range must be in [0,1]."); 
                   }

               }
               else
               {
                    throw new Exception("Error: element " + i + "of trapezoidal number H values is not set."); 
               }
           }
       }

       /// <summary>
       /// Parsing here uses the invariant culture, for both the ratio parts and the string written
       /// back.
       /// </summary>
       private List<string> convertToNormalDoubleNumbers(List<string> xValues)
       {
           // Each "a/b" entry is replaced in the same list by its quotient, e.g. "1/4" becomes
           // "0.25"; other entries pass through unchanged.
           for (int i = 0; i < xValues.Count; i++)
           {
               if (xValues[i].Contains("/"))
               {
                   string[] inner = xValues[i].Split(new char[] { '/' });
                   double temp = (Convert.ToDouble(inner[0], CultureInfo.InvariantCulture) / Convert.ToDouble(inner[1], CultureInfo.InvariantCulture));
                   xValues[i] = temp.ToString(CultureInfo.InvariantCulture);
               }
           }

           return xValues;
       }

       public double[] X { get; set; }
       public double[] H { get; set; }


       /// <summary>
       /// Clamps a height into the span of one pair of points: i=0 uses X[0]..X[1] and i=1 uses
       /// X[2]..X[3]. For X=(0.2,0.4,0.6,0.8) and H=(0.3,1), i=0 gives 0.3, and i=1 gives 0.8
       /// because 1 is above X[3].
       /// </summary>
       public double GetHofXByIndex(int i)
       {
           if (i == 0)
           {
               if (X[0] >= H[0]) 
               {
                   return X[0]; 
               }
               else if (X[1] <= H[0])
               {
                   return X[1];
               }
               else
               {
                   return H[0];
               }
           }
           else if(i==1)
           {
               if (X[2] >= H[1])
               {
                   return X[2];
               }
               else if (X[3] <= H[1])
               {
                   return X[3];
               }
               else
               {
                   return H[1];
               }
           }
           else
           {
               throw new Exception("i must be 0 or 1 for trapezoidal number");
           }

       }



       /// <summary>
       /// Adds point by point and keeps the smaller height on each side, e.g.
       /// (1,2,3,4;1,1)+(0,1,1,2;0.5,1) gives (1,3,4,6;0.5,1).
       /// </summary>
       public static Trapezoidal operator +(Trapezoidal u1, Trapezoidal u2)
       {
           Trapezoidal result=new Trapezoidal();

           double[] numbers= new double[4];
           for(int i=0;i<numbers.Length;i++)
           {
              numbers[i]=u1.X[i] + u2.X[i];
           }
           result.X = numbers;

           result.H[0] = GetMinHValueByIndex(u1.H, u2.H, 0);
           result.H[1] = GetMinHValueByIndex(u1.H, u2.H, 1);

           return result;
       }

       /// <summary>
       /// Returns the smaller of a1[i] and a2[i].
       /// </summary>
       private static double GetMinHValueByIndex(double[] a1,double[] a2, int i)
       {
           double[] list = new double[2];
            list[0]=a1[i];
            list[1]=a2[i];

            return list.Min();
       }
        /// <summary>
        /// Multiplies point by point with no reordering, e.g. (1,2,3,4)*(1,1,2,2) gives (1,2,6,8).
        /// </summary>
        public static Trapezoidal operator *(Trapezoidal u1, Trapezoidal u2)
        {
            Trapezoidal result = new Trapezoidal();

            double[] numbers = new double[4];
            for (int i = 0; i < numbers.Length; i++)
            {
                numbers[i] = u1.X[i] * u2.X[i];
            }
            result.X = numbers;

            result.H[0] = GetMinHValueByIndex(u1.H, u2.H, 0);
            result.H[1] = GetMinHValueByIndex(u1.H, u2.H, 1);

            return result;
        }

        /// <summary>
        /// A negative k flips the sign of every point, so the points and the two heights are
        /// reversed to keep X ascending.
        /// </summary>
        public static Trapezoidal operator *(Double k, Trapezoidal u1)
        {
            Trapezoidal result = new Trapezoidal();

            double[] numbers = new double[4];
            for (int i = 0; i < numbers.Length; i++)
            {
                numbers[i] = k *u1.X[i];
            }
            // For k=-2 and (1,2,3,4;0.5,1), the products -2,-4,-6,-8 become (-8,-6,-4,-2) and the
            // heights become (1,0.5).
            if (k < 0)
            {
                Array.Reverse(numbers);
            }
            result.X = numbers;

            result.H[0] = u1.H[k < 0 ? 1 : 0];
            result.H[1] = u1.H[k < 0 ? 0 : 1];


            return result;
        }

        public static Trapezoidal GetSum(Trapezoidal u1, Trapezoidal u2,NormType normType)
        {
            // If normType matches neither branch, this all-zero number is what is returned.
            Trapezoidal result = new Trapezoidal();

            if (u1 == null || u2 == null)
            {
                throw new Exception("Error: GetSum => One or Both input numbers are null");
            }

            if (normType == NormType.Algebraic )
            {
               result= GetAlgebriacSum(u1,u2);
            }
            else if(NormType.Eistein==normType)
            {
               result= GetEisteinSum(u1, u2);
            }

            return result;
    
        }

        private static Trapezoidal GetEisteinSum(Trapezoidal u1, Trapezoidal u2)
        {

            Trapezoidal result = new Trapezoidal();

            double[] numbers = new double[4];
            for (int i = 0; i < numbers.Length; i++)
            {
                // Computes (a+b)/(1+ab) at each point, e.g. 0.5 and 0.5 give 1/1.25 = 0.8.
                numbers[i] = (u1.X[i] + u2.X[i]) / (1 + (u1.X[i] * u2.X[i]));
            }
            result.X = numbers;

            result.H[0] = GetMinHValueByIndex(u1.H, u2.H, 0);
            result.H[1] = GetMinHValueByIndex(u1.H, u2.H, 1);

            return result;

        }

        private static Trapezoidal GetAlgebriacSum(Trapezoidal u1, Trapezoidal u2)
        {

            Trapezoidal result = new Trapezoidal();

            double[] numbers = new double[4];
            for (int i = 0; i < numbers.Length; i++)
            {
                // Computes a+b-ab at each point, e.g. 0.5 and 0.5 give 0.75.
                numbers[i] = (u1.X[i] + u2.X[i]) - (u1.X[i] * u2.X[i]);
            }
            result.X = numbers;

            result.H[0] = GetMinHValueByIndex(u1.H, u2.H, 0);
            result.H[1] = GetMinHValueByIndex(u1.H, u2.H, 1);

            return result;

        }

        /// <summary>
        /// Checks for nulls and picks the product formula in the same way as GetSum, returning an
        /// all-zero number for any other norm type.
        /// </summary>
        public static Trapezoidal GetProduct(Trapezoidal u1, Trapezoidal u2, NormType normType)
       {
           Trapezoidal result = new Trapezoidal();

           if (u1 == null || u2 == null)
           {
               throw new Exception("Error: GetSum => One or Both input numbers are null");
           }

           if (normType == NormType.Algebraic)
           {
               result = GetAlgebriacProduct(u1, u2);
           }
           else if (NormType.Eistein == normType)
           {
               result = GetEisteinProduct(u1, u2);
           }

           return result;
       }

       private static Trapezoidal GetEisteinProduct(Trapezoidal u1, Trapezoidal u2)
       {

           Trapezoidal result = new Trapezoidal();

           double[] numbers = new double[4];
           for (int i = 0; i < numbers.Length; i++)
           {
               // Computes ab/(1+(1-a)(1-b)) at each point, e.g. 0.5 and 0.5 give 0.25/1.25 = 0.2.
               numbers[i] = (u1.X[i] * u2.X[i]) / (1 + ((1 - u1.X[i]) * (1 - u2.X[i])));
           }
           result.X = numbers;

           result.H[0] = GetMinHValueByIndex(u1.H, u2.H, 0);
           result.H[1] = GetMinHValueByIndex(u1.H, u2.H, 1);

           return result;

       }

       private static Trapezoidal GetAlgebriacProduct(Trapezoidal u1, Trapezoidal u2)
       {

           Trapezoidal result = new Trapezoidal();

           double[] numbers = new double[4];
           for (int i = 0; i < numbers.Length; i++)
           {
               numbers[i] = (u1.X[i] * u2.X[i]);
           }
           result.X = numbers;

           result.H[0] = GetMinHValueByIndex(u1.H, u2.H, 0);
           result.H[1] = GetMinHValueByIndex(u1.H, u2.H, 1);

           return result;

       }

       /// <summary>
       /// Scales by a real n under the chosen norm, so n=2 matches summing u with itself under that
       /// norm.
       /// </summary>
       public static Trapezoidal GetProduct( double n, Trapezoidal u,NormType normType)
       {
           Trapezoidal result = new Trapezoidal();

           if (u == null)
           {
               throw new Exception("Error: GetPower => input number is null");
           }

           if (normType == NormType.Algebraic)
           {
               result = GetAlgebriacProduct(n, u);
           }
           else if (NormType.Eistein == normType)
           {
               result = GetEisteinProduct(n, u);
           }

           return result;
       }

       private static Trapezoidal GetAlgebriacProduct(double n, Trapezoidal u)
       {
           Trapezoidal result = new Trapezoidal();

           double[] numbers = new double[4];
           for (int i = 0; i < numbers.Length; i++)
           {
               // Computes 1-|1-x|^n; for n=2 and x=0.5 this gives 0.75, the same as the algebraic
               // sum of 0.5 with 0.5.
               numbers[i] = (1 - Math.Pow((Math.Abs(1-u.X[i])), n));
           }
           result.X = numbers;


           result.H[0] = u.H[0];
           result.H[1] = u.H[1];

           return result;
       }

       private static Trapezoidal GetEisteinProduct(double n, Trapezoidal u)
       {
           Trapezoidal result = new Trapezoidal();

           double[] numbers = new double[4];
           for (int i = 0; i < numbers.Length; i++)
           {
               // Computes ((1+x)^n-(1-x)^n)/((1+x)^n+(1-x)^n); for n=2 and x=0.5 this gives
               // (2.25-0.25)/2.5 = 0.8, matching the Eistein sum.
               double temp1 = Math.Pow(1 + u.X[i], n);
               double temp2 = Math.Pow(1 - u.X[i], n);
               numbers[i] = (temp1 - temp2) / (temp1 + temp2);
           }
           result.X = numbers;


           result.H[0] = u.H[0];
           result.H[1] = u.H[1];

           return result;
       }


       /// <summary>
       /// Raises u to a real power n under the chosen norm, returning an all-zero number for any
       /// other norm type.
       /// </summary>
       public static Trapezoidal GetPower(double n, Trapezoidal u, NormType normType)
       {
           Trapezoidal result = new Trapezoidal();

           if (u==null)
           {
               throw new Exception("Error: GetPower => input number is null");
           }

           if (normType == NormType.Algebraic)
           {
               result = GetAlgebriacPower(n, u);
           }
           else if (NormType.Eistein == normType)
           {
               result=GetEisteinPower(n,u);
           }

           return result;
       }

        private static Trapezoidal GetEisteinPower(double n, Trapezoidal u)
       {
           Trapezoidal result = new Trapezoidal();

           double[] numbers = new double[4];
           for (int i = 0; i < numbers.Length; i++)
           {
               // Computes 2x^n/((2-x)^n+x^n); for n=2 and x=0.5 this gives 0.5/2.5 = 0.2, matching
               // the Eistein product of 0.5 with itself.
               double temp1 = 2 * Math.Pow(u.X[i], n);              
               double temp2 = Math.Pow(2 - u.X[i], n)+ Math.Pow(u.X[i], n); 
               numbers[i] = temp1 /temp2;
           }
           result.X = numbers;


           result.H[0] = u.H[0];
           result.H[1] = u.H[1];

           return result;
       }

        private static Trapezoidal GetAlgebriacPower(double n,Trapezoidal u)
        {
            Trapezoidal result=new Trapezoidal();

            double[] numbers=new double[4];
            for (int i = 0; i < numbers.Length;i++ )
            {
                 // A zero point is nudged upward so that a negative n does not produce infinity;
                 // the input u is left as it is.
                 double x = u.X[i];
                 if(x==0)
                    x=x+0.000000000000001;
                 // Math.Pow gives NaN for a negative point raised to a non-integer n.
                 numbers[i]= Math.Pow(x, n);
            }
            result.X = numbers;


            result.H[0] = u.H[0];
            result.H[1] = u.H[1];

            return result;
        }



        /// <summary>
        /// Returns the Euclidean distance from the origin to the centre point built by Incetre.
        /// </summary>
        public double GetRankingValue()
        {

            Point point = Incetre();
            double distance = Math.Pow(point.X, 2) + Math.Pow(point.Y, 2);
            distance = Math.Sqrt(distance);

             return distance;
        }

        /// <summary>
        /// Averages three sub-centres of the shape, weighted by alpha, beta and gamma, using w as
        /// the mean of the two heights. For X=(0,1,2,3) and w=1 the weights are about 0.850, 1.667
        /// and 0.850, giving the point (1.5, about 0.416) and a ranking of about 1.557. If all
        /// three weights are zero, the division yields NaN.
        /// </summary>
        private Point Incetre()
        {
            double l = X[0];
            double m = X[1];
            double u = X[2];
            double c = X[3];

            double w = (H[0] + H[1]) / 2;

            double alpha = Alpha(m, u, c, w);
            double beta = Beta(l, m, u, c);
            double gama = Gamma(l, m, u, w);

            Point point = new Point();
            point.X = (alpha * ((l + 2 * m) / 3) + beta * ((m + u) / 2) + gama * ((2 * u + c) / 3)) / (alpha + beta + gama);
            point.Y = (alpha * (w / 3) + beta * (w / 2) + gama * (w / 3)) / (alpha + beta + gama);

            return point;

        }

        private double Alpha(double m, double u,double c, double w)
        {
            double expression = Math.Pow((u - (3 * m) + (2 * c)), 2) + Math.Pow(w, 2);
            expression = Math.Sqrt(expression);
            expression = expression / 6;
            return expression;
        }

        private double Beta(double l, double m, double u, double c)
        {
            double expression = Math.Pow((2 * u) + c - l - (2 * m), 2);
            // The square root of a square is the absolute value, so beta is |2u+c-l-2m|/3.
            expression = Math.Sqrt(expression);
            expression = expression / 3;
            return expression;
        }

        private double Gamma(double l, double m,double u, double w)
        {
            double expression = Math.Pow((3 * u) - (2 * l)-m, 2) + Math.Pow(w, 2);
            expression = Math.Sqrt(expression);
            expression = expression / 6;
            return expression;
        }

        /// <summary>
        /// Holds the two coordinates that Incetre returns.
        /// </summary>
        internal class Point
        {
            public double X { get; set; }
            public double Y { get; set; }
        }

        /// <summary>
        /// The output uses the same "(x;h)" layout the string constructor reads, with numbers in the
        /// invariant culture.
        /// </summary>
        public override string ToString()
        {
            string x = string.Join(",", X.Select(current => current.ToString(CultureInfo.InvariantCulture)));
            string h = string.Join(",", H.Select(current => current.ToString(CultureInfo.InvariantCulture)));
            // For example, X=(1,2,3,4) and H=(0.5,1) are written as "(1,2,3,4;0.5,1)".
            return string.Format("({0};{1})",x,h);
        }
    }
}
