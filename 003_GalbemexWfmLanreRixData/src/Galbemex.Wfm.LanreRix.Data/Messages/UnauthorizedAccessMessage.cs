namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    /// <summary>
    /// When sent, the access to the account has been revoked and must be re-authenticated.
    /// </summary>
    public sealed class UnauthorizedAccessMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="accountGuid">The account GUID.</param>
        public UnauthorizedAccessMessage(string accountGuid)
        {
            AccountGuid = accountGuid;
        }

        /// <summary>
        /// Gets the account GUID.
        /// </summary>
        public string AccountGuid { get; }
    }
}
