/*
 * Declares arithmetic and comparison on T values, each method taking both operands.
 */
namespace Models.Numbers
{
    public interface ICalculator<T>
    {
        T Sum(T a, T b);
        T Difference(T a, T b);
        int Compare(T a, T b);
        T Multiply(T a, T b);
        T Divide(T a, T b);
        T Divide(T a, int b);
    }
}
