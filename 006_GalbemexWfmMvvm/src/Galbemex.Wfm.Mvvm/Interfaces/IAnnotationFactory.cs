/*
 * Declares one method that creates and returns an IAnnotation instance.
 */
namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IAnnotationFactory {
        IAnnotation CreateAnnotation();
    }
}
