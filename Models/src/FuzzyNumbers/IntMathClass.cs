/*
 * Wraps an int as a MathClass so integers can take part in arithmetic written against that base
 * type. Implicit conversions run both ways between int and the wrapper, and each operation uses
 * them to read the other operand back as an int. Every operation returns a new instance, except
 * that an operand which is not an IntMathClass makes it return the current instance unchanged.
 */
namespace Models.FuzzyNumbers
{
    public class IntMathClass : MathClass
    {
        int fValue = 0;

        //define constructor
        public IntMathClass(int value)
        {
            fValue = value;
        }

        public IntMathClass()
        {
            fValue = 0;
        }

        //define cast operator
        public static implicit operator IntMathClass(int a)
        {
            return new IntMathClass(a);
        }

        public static implicit operator int(IntMathClass a)
        {
            return a.fValue;
        }

        public override MathClass Add(MathClass other)
        {
            if (other is IntMathClass)
                return new IntMathClass(fValue + (IntMathClass)other);

            return this;
        }

        public override MathClass Subtract(MathClass other)
        {
            if (other is IntMathClass)
                return new IntMathClass(fValue - (IntMathClass)other);

            return this;
        }

        public override MathClass Divide(MathClass other)
        {
            if (other is IntMathClass)
                return new IntMathClass(fValue / (IntMathClass)other);

            return this;
        }

        /// <summary>
        /// Integer division truncates toward zero, so 7 / 2 gives 3, and a zero divisor throws
        /// DivideByZeroException.
        /// </summary>
        public override MathClass Divide(int other)
        {
            return new IntMathClass(fValue / other);
        }
    }
}
