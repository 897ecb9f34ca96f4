/*
 * Declares the internal class DelegateBasedEqualityComparer, which has no members or behavior.
 */
namespace Galbemex.Wfm.Mvvm
{
    internal class DelegateBasedEqualityComparer
    {
    }
}
