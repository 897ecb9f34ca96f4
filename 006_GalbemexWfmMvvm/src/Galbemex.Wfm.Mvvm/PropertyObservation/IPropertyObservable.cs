/*
 * Bundles read, write, error and pending observation into one interface.
 */
namespace Galbemex.Wfm.Mvvm.PropertyObservation {
    public interface IPropertyObservable : IPropertyReadObservable, IPropertyWriteObservable,
        IPropertyErrorObservable, IPropertyPendingObservable {
    }
}
