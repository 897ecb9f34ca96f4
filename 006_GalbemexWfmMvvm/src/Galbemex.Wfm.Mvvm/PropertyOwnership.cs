/*
 * Two ownership modes: the view model owns a property, or only exposes it.
 */
namespace Galbemex.Wfm.Mvvm {
    public enum PropertyOwnership {
        ViewModelOwnsProperty = 0,
        ViewModelExposesProperty = 1,
    }
}
