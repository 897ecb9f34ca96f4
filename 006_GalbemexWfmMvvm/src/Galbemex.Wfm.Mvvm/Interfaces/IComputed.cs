/*
 * An empty marker interface: a type opts in just by implementing it.
 */
namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IComputed {
    }
}
