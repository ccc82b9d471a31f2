/*
 * Declares arithmetic that combines a T value with another T or an int.
 */
namespace Models.FuzzyNumbers
{
    public interface IArithmetic<T>
    {
        T Add(T a);
        T Subtract(T a);       
        T Divide(T a);
        T Divide(int a);        
    }
}
