using Models.DecisionMethods.FahpBusiness;
using Models.FuzzyNumbers;
using Models.Numbers;
using Models.TNorm;

namespace Models.FuzzyNumbers
{
    public enum LinguisticVariable
    {
        n, //none
        vl, //very low
        l, //low
        ml, //medium low
        m, //medium
        mh, //medium high
        h, //high
        vh, //very high
        lp, //large positive
    }
}
