/*
 * Typed readable property; T is covariant, and PeekValue and Value hide the object versions.
 */
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IReadableProperty<out T> : IReadableProperty {
        new T PeekValue { get; }
        new T Value { get; }
    }
}
