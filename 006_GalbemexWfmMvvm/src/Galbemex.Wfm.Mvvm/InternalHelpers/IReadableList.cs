/*
 * Internal contract returning a list's items as an object array, read when taking snapshots.
 */
namespace Galbemex.Wfm.Mvvm.InternalHelpers {
    internal interface IReadableList {
        object[] GetItems();
    }
}
