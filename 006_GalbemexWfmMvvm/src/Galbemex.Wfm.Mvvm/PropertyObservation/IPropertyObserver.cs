/*
 * Full observer contract that combines read, write, error, pending and recompute callbacks with
 * create, dispose and expose-by-name notifications.
 */
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.PropertyObservation {
    public interface IPropertyObserver : IPropertyReadObserver, IPropertyWriteObserver, IPropertyErrorObserver, IPropertyPendingObserver, IPropertyRecomputingObserver {
        void OnCreating(IProperty property);
        void OnDisposed(IProperty property);
        void OnExposed(IProperty property, string name);
    }
}
