/*
 * A property that can be executed and exposes a CanExecute flag.
 */
using Galbemex.Wfm.Mvvm.Delegates;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface ICommand : IProperty {
        void Execute();
        bool CanExecute { get; }
    }
}
