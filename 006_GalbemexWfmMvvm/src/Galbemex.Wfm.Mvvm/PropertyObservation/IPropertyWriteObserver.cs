/*
 * Paired callbacks, one before and one after a property's value changes.
 */
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.PropertyObservation {
    public interface IPropertyWriteObserver {
        void OnChanging(IProperty property);
        void OnChanged(IProperty property);
    }
}
