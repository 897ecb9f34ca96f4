/*
 * Internal contract accepting an object array via SetItems, called when a snapshot is applied.
 */
namespace Galbemex.Wfm.Mvvm.InternalHelpers {
    internal interface IWritableList {
        void SetItems(object[] items);
    }
}
