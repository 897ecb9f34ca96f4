namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    using System;

    /// <summary>
    /// When sent, a communication error occurred with the back-end API.
    /// </summary>
    public sealed class CommunicationErrorMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public CommunicationErrorMessage(Exception exception = null)
        {
            Exception = exception;
        }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        public Exception Exception { get; }
    }
}
