/*
 * An annotation, read as an AnnotationType value plus a message string.
 */
using System;
using Galbemex.Wfm.Mvvm;

namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IAnnotation {
        AnnotationType Type { get; }
        string Message { get; }
    }
}
