namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    using System;

    /// <summary>
    /// When sent, validation errors were received from the back-end API.
    /// </summary>
    public sealed class ValidationErrorMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public ValidationErrorMessage(Exception exception = null)
        {
            Exception = exception;
        }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        public Exception Exception { get; }
    }
}
