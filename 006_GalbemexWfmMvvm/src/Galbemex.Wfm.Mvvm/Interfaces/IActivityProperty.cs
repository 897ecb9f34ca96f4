/*
 * Exposes an active flag through two getters, PeekIsActive and IsActive.
 */
namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IActivityProperty {
        bool PeekIsActive { get; }
        bool IsActive { get; }
    }
}
