/*
 * Joins ICommand and IDelayer into one type without new members.
 */
using Galbemex.Wfm.Mvvm.Throttling;

namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface ICommandDelayer : ICommand, IDelayer {
    }
}
