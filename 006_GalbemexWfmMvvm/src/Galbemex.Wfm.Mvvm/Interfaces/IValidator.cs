/*
 * Declares a contract that reports validity through two read-only boolean properties.
 */
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IValidator {
        bool IsValid { get; }
        bool PeekIsValid { get; }
    }
}
