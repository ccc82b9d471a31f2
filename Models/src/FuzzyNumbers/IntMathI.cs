/*
 * Wraps an int and implements IArithmetic over its own type, so generic code can add, subtract and
 * divide these values. Implicit conversions to and from int let plain integers be passed as
 * operands. Each operation builds a new instance from the two wrapped ints, and division truncates
 * toward zero.
 */
namespace Models.FuzzyNumbers
{
    public class IntMathI : IArithmetic<IntMathI>
    {
        int fValue = 0;
        public IntMathI()
        {
        }

        public IntMathI(int value)
        {
            fValue = value;
        }

        public static implicit operator IntMathI(int a)
        {
            return new IntMathI(a);
        }
        public static implicit operator int(IntMathI a)
        {
            return a.fValue;
        }


        public IntMathI Add(IntMathI a)
        {
            return new IntMathI(fValue + a.fValue);
        }

        public IntMathI Subtract(IntMathI a)
        {
            return new IntMathI(fValue - a.fValue);
        }

        public IntMathI Divide(IntMathI a)
        {
            return new IntMathI(fValue / a.fValue);
        }

        public IntMathI Divide(int a)
        {
            return new IntMathI(fValue / a);
        }
    }
}
