/*
 * Context object whose only member is the IPropertyEventBus it supplies.
 */
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IOwnerContext {
        IPropertyEventBus PropertyEventBus { get; }
    }
}
