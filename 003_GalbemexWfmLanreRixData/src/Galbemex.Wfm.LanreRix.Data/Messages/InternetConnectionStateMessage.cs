namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    /// <summary>
    /// When sent, the Internet connection state changes.
    /// </summary>
    public sealed class InternetConnectionStateMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="hasConnection">A value indicating whether the app has Internet connection.</param>
        public InternetConnectionStateMessage(bool hasConnection)
        {
            HasConnection = hasConnection;
        }

        /// <summary>
        /// Gets a value indicating whether the app has Internet connection.
        /// </summary>
        public bool HasConnection { get; }
    }
}
