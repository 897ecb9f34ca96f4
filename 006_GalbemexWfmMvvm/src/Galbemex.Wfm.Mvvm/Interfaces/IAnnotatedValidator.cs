/*
 * Pairs an IValidator with an IAnnotator through two read-only properties.
 */
namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IAnnotatedValidator {
        IValidator Validator { get; }
        IAnnotator Annotator { get; }
    }
}
