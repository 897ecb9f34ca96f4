namespace Galbemex.Wfm.Mvvm {
    /// <summary>
    /// Underlying values follow declaration order, 0 through 3; reordering members changes them.
    /// </summary>
    public enum AnnotationType {
        Informational, // Some additional information. Application might choose to hide the annotation.
        Warning, // A warning. Something is wrong, but not critical.
        Missing, // Some required input is missing. Presentation will be different when no input is given.
        Error, // An error, user input is invalid.
    }
}
