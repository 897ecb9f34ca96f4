/*
 * Root property contract: every property exposes an IPropertyEventBus.
 */
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IProperty {
        IPropertyEventBus PropertyEventBus { get; }
    }
}
