namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    /// <summary>
    /// When send, an account has been removed successful.
    /// </summary>
    public sealed class AccountRemovedMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="accountGuid">The account GUID.</param>
        /// <param name="companyName">The company name.</param>
        public AccountRemovedMessage(string accountGuid, string companyName)
        {
            AccountGuid = accountGuid;
            CompanyName = companyName;
        }

        /// <summary>
        /// Gets the account account GUID.
        /// </summary>
        public string AccountGuid { get; }

        /// <summary>
        /// Gets the company name.
        /// </summary>
        public string CompanyName { get; }
    }
}
