/*
 * Annotator settings made of a name and a function that returns an IAnnotation.
 */
using System;
using Galbemex.Wfm.Mvvm.Delegates;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IAnnotatorParameters {
        string Name { get; }
        Func<IAnnotation> AnnotationProvider { get; }
    }
}
