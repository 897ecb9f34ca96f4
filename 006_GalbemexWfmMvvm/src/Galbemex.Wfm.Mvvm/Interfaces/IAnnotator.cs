/*
 * A readable IAnnotation-valued property that adds PeekIsActive and IsActive flags.
 */
namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IAnnotator : IReadableProperty<IAnnotation> {
        bool PeekIsActive { get; }
        bool IsActive { get; }
    }
}
