namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    /// <summary>
    /// When sent, a connection related alert (popup) should be displayed.
    /// </summary>
    public sealed class ShowConnectionRelatedAlertMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="title">The title of the alert.</param>
        /// <param name="message">The message of the alert.</param>
        /// <param name="confirmText">The confirm text of the alert.</param>
        public ShowConnectionRelatedAlertMessage(string title, string message, string confirmText)
        {
            Title = title;
            Message = message;
            ConfirmText = confirmText;
        }

        /// <summary>
        /// Gets the title of the alert.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets the message of the alert.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Gets the confirm text of the alert.
        /// </summary>
        public string ConfirmText { get; }
    }
}
