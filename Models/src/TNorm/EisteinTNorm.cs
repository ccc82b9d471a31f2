/*
 * Supplies the Einstein additive generator k and its dual l with their inverses ki and li; l(t)
 * equals k(1 - t) and li(t) equals 1 - ki(t).
 */
using System;

namespace Models.TNorm
{
    /// <summary>
    /// Einstein product and sum in closed form, for example T(0.5,0.5)=0.25/1.25=0.2 and
    /// S(0.5,0.5)=1/1.25=0.8.
    /// </summary>
    public class EisteinTNorm : Archimedean
    {
        public override double k(double t)
        {
            return Math.Log((2 - t) / t);
        }

        public override double l(double t)
        {
            return Math.Log((2 - (1 - t)) / (1 - t));
        }

        public override double ki(double t)
        {
            // Solving (2 - t)/t = e^s gives t = 2/(e^s + 1), so ki(ln 3) = 0.5, undoing k(0.5) =
            // ln 3.
            return 2 / (Math.Exp(t) + 1);
        }

        public override double li(double t)
        {
            return 1 - 2 / (Math.Exp(t) + 1);
        }

        public override double S(double x, double y)
        {
            return (x + y) / (1 + x * y);
        }

        public override double T(double x, double y)
        {
            return (x * y) / (1 + (1 - x) * (1 - y));
        }
    }
}
