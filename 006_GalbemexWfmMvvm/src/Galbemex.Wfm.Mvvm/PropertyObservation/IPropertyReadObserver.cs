/*
 * A single callback invoked with the property that was read.
 */
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.PropertyObservation {
    public interface IPropertyReadObserver {
        void OnRead(IProperty property);
    }
}
