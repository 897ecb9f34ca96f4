/*
 * Maps properties to names: look a name up, register one under an owner, and unregister all of an
 * owner's names.
 */
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.PropertyObservation {
    public interface INameAwarePropertyEventBus {
        string NameOf(IProperty property);
        void RegisterName(IProperty owner, IProperty property, string name);
        void UnregisterNames(IProperty owner);
    }
}
