/*
 * Names norm kinds and declares sum and product for FuzzyNumber-derived types.
 */
namespace Models.FuzzyNumbers
{
    public enum NormType
    {
        Algebraic,
        Eistein,
    }
    public interface IFuzzyOperation<T> where T:FuzzyNumber
    {
        T Sum(T a1, T a2);
        T Product(T a1, T a2);
    }
}
