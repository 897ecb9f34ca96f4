/*
 * A command that adds Register and Pulse operations.
 */
using Galbemex.Wfm.Mvvm.Delegates;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface ISignal : ICommand {
        void Register();
        void Pulse();
    }
}
