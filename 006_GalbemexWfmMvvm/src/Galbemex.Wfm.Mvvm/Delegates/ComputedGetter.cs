/*
 * Declares a parameterless delegate that returns a ComputedResult of type T.
 */
namespace Galbemex.Wfm.Mvvm.Delegates {
    public delegate ComputedResult<T> ComputedGetter<T>();
}
