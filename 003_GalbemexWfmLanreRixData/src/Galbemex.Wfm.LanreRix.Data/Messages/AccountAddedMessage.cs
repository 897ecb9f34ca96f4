namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    /// <summary>
    /// When sent, the account is added successfully.
    /// </summary>
    public sealed class AccountAddedMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="accountGuid">The account GUID.</param>
        public AccountAddedMessage(string accountGuid)
        {
            AccountGuid = accountGuid;
        }

        /// <summary>
        /// Gets the account GUID.
        /// </summary>
        public string AccountGuid { get; }
    }
}
