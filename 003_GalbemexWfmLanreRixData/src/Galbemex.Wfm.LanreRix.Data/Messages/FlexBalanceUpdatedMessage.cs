namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    /// <summary>
    /// Message sent from Flex update job when flex balance has been updated.
    /// </summary>
    public sealed class FlexBalanceUpdatedMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="balance">Flex balance in hours for the user in current account.</param>
        public FlexBalanceUpdatedMessage(double? balance)
        {
            Balance = balance;
        }

        /// <summary>
        /// Gets the flex balance.
        /// </summary>
        public double? Balance { get; }
    }
}
