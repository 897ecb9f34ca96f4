namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    /// <summary>
    /// When sent, just show a message, we don't have access to the account.
    /// </summary>
    public sealed class ForbiddenAccessMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="accountGuid">The account GUID.</param>
        public ForbiddenAccessMessage(string accountGuid)
        {
            AccountGuid = accountGuid;
        }

        /// <summary>
        /// Gets the account GUID.
        /// </summary>
        public string AccountGuid { get; }
    }
}
