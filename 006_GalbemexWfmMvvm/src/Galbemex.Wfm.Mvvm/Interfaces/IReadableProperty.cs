/*
 * Untyped readable property with two object getters, PeekValue and Value.
 */
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IReadableProperty : IProperty {
        object PeekValue { get; }
        object Value { get; }
    }
}
