/*
 * Declares a delegate taking one T value and returning nothing; T is contravariant.
 */
namespace Galbemex.Wfm.Mvvm.Delegates {
    public delegate void ComputedSetter<in T>(T value);
}
