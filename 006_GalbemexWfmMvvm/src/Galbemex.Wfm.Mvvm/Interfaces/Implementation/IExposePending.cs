/*
 * Internal property contract exposing a read-only IsPending flag.
 */
namespace Galbemex.Wfm.Mvvm.Interfaces.Implementation {
    internal interface IExposePending : IProperty {
        bool IsPending { get; }
    }
}
