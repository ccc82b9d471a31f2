/*
 * Declares functions mapping doubles to doubles, plus two checks that return a bool for one
 * double.
 */
namespace Models.TNorm
{
    public interface IArchimedean
    {
        double k(double t);
        double ki(double t);
        double l(double t);
        double li(double t);

        double T(double x, double y);
        double S(double x, double y);

        bool IsSConormOfT(double x);
        bool IsTNormOfT(double x);
    }
}
