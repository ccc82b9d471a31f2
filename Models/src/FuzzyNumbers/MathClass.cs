/*
 * Defines an abstract arithmetic base whose +, - and / operators forward to abstract methods that
 * each subclass supplies.
 */
namespace Models.FuzzyNumbers
{
    public abstract class MathClass
    {
        public abstract MathClass Add(MathClass other);
        public abstract MathClass Subtract(MathClass other);
        public abstract MathClass Divide(MathClass other);
        public abstract MathClass Divide(int other);

        /// <summary>
        /// Every operator calls the method on its left operand, so a null left side throws
        /// NullReferenceException before any subclass code runs.
        /// </summary>
        public static MathClass operator +(MathClass a, MathClass b)
        {
            return a.Add(b);
        }
        public static MathClass operator -(MathClass a, MathClass b)
        {
            return a.Subtract(b);
        }
        public static MathClass operator /(MathClass a, MathClass b)
        {
            return a.Divide(b);
        }
        public static MathClass operator /(MathClass a, int b)
        {
            return a.Divide(b);
        }
    }
}
