/*
 * Declares a parameterless delegate type that returns a bool flag.
 */
namespace Galbemex.Wfm.Mvvm.Delegates {
    public delegate bool AnnotationActiveExpression();
}
