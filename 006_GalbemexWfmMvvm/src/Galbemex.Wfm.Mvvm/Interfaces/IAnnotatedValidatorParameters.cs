/*
 * Joins the validator and annotator parameter contracts into one type.
 */
namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IAnnotatedValidatorParameters : IValidatorParameters, IAnnotatorParameters {
    }
}
