/*
 * Paired callbacks telling an observer that a property became pending and later completed.
 */
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.PropertyObservation {
    public interface IPropertyPendingObserver {
        void OnPending(IProperty property);
        void OnCompleted(IProperty property);
    }
}
