/*
 * Builds IAnnotatorParameters for informational, warning, error and missing annotations, plus a
 * general form that takes any annotation factory. Each kind has four overloads that funnel into
 * its (name, provider) overload: a missing name becomes string.Empty, and a fixed message is
 * wrapped in a lambda that returns it. That final overload gives AnnotatorParameters a factory
 * that builds a new Annotation of the fixed type and calls the message provider only when the
 * factory runs. For example, WithWarning("Too high") goes to WithWarning(string.Empty, "Too
 * high"), then to a factory that produces a Warning annotation with the text "Too high".
 */
using System;

using Galbemex.Wfm.Mvvm.Constructs.Annotations;
using Galbemex.Wfm.Mvvm.Delegates;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm
{
    public static class Annotate
    {
        public static IAnnotatorParameters WithInfo(string message)
        {
            return WithInfo(string.Empty, message);
        }

        public static IAnnotatorParameters WithInfo(AnnotationMessageProvider messageProvider)
        {
            return WithInfo(string.Empty, messageProvider);
        }

        public static IAnnotatorParameters WithInfo(string name, string message)
        {
            // A null message is rejected here, before it is captured, rather than surfacing later
            // when the factory is invoked; the same check guards the other string overloads.
            if (message == null)
                throw new ArgumentNullException("message");

            return WithInfo(name, () => message);
        }

        public static IAnnotatorParameters WithInfo(string name, AnnotationMessageProvider messageProvider)
        {
            // The provider is called inside the lambda, so a provider that returns changing text
            // gives an up-to-date message each time an annotation is built.
            return new AnnotatorParameters(name, () => new Annotation(AnnotationType.Informational, messageProvider()));
        }

        public static IAnnotatorParameters WithWarning(string message)
        {
            return WithWarning(string.Empty, message);
        }

        public static IAnnotatorParameters WithWarning(AnnotationMessageProvider messageProvider)
        {
            return WithWarning(string.Empty, messageProvider);
        }

        public static IAnnotatorParameters WithWarning(string name, string message)
        {
            if (message == null)
                throw new ArgumentNullException("message");

            return WithWarning(name, () => message);
        }

        public static IAnnotatorParameters WithWarning(string name, AnnotationMessageProvider messageProvider)
        {
            return new AnnotatorParameters(name, () => new Annotation(AnnotationType.Warning, messageProvider()));
        }

        public static IAnnotatorParameters WithError(string message)
        {
            return WithError(string.Empty, message);
        }

        public static IAnnotatorParameters WithError(AnnotationMessageProvider messageProvider)
        {
            return WithError(string.Empty, messageProvider);
        }

        public static IAnnotatorParameters WithError(string name, string message)
        {
            if (message == null)
                throw new ArgumentNullException("message");

            return WithError(name, () => message);
        }

        public static IAnnotatorParameters WithError(string name, AnnotationMessageProvider messageProvider)
        {
            return new AnnotatorParameters(name, () => new Annotation(AnnotationType.Error, messageProvider()));
        }

        public static IAnnotatorParameters WithMissing(string message)
        {
            return WithMissing(string.Empty, message);
        }

        public static IAnnotatorParameters WithMissing(AnnotationMessageProvider messageProvider)
        {
            return WithMissing(string.Empty, messageProvider);
        }

        public static IAnnotatorParameters WithMissing(string name, string message)
        {
            if (message == null)
                throw new ArgumentNullException("message");

            return WithMissing(name, () => message);
        }

        public static IAnnotatorParameters WithMissing(string name, AnnotationMessageProvider messageProvider)
        {
            return new AnnotatorParameters(name, () => new Annotation(AnnotationType.Missing, messageProvider()));
        }

        /// <summary>
        /// Unlike the typed helpers, With passes the caller's factory through unwrapped, so the
        /// factory alone decides the annotation's type and message.
        /// </summary>
        public static IAnnotatorParameters With(Func<IAnnotation> annotationProvider)
        {
            return With(string.Empty, annotationProvider);
        }

        public static IAnnotatorParameters With(string name, Func<IAnnotation> annotationProvider)
        {
            return new AnnotatorParameters(name, annotationProvider);
        }
    }
}
