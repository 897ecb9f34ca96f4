/*
 * Three disposal stages in declared order: undisposed, disposing, then disposed.
 */
namespace Galbemex.Wfm.Mvvm {
    public enum DisposeState {
        Undisposed,
        Disposing,
        Disposed,
    }
}
