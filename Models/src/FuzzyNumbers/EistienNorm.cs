/*
 * Declares an empty class in the fuzzy-number namespace with no members or behaviour.
 */
namespace Models.FuzzyNumbers
{
   public class EistienNorm
    {
    }
}
