/*
 * Declares one method that returns a debugger display string.
 */
namespace Galbemex.Wfm.Mvvm.Debugging {
    public interface IDebuggerDisplay {
        string GetDebuggerDisplay();
    }
}
