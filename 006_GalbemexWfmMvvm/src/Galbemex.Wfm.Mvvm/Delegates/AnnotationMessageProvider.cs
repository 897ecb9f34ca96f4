/*
 * Declares a parameterless delegate type that returns a message string.
 */
namespace Galbemex.Wfm.Mvvm.Delegates {
    public delegate string AnnotationMessageProvider();
}
