namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    /// <summary>
    /// When sent, an new access token was acquired.
    /// </summary>
    public sealed class NewAccessTokenAcquiredMessage
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="accessToken">The access token.</param>
        public NewAccessTokenAcquiredMessage(string accessToken)
        {
            AccessToken = accessToken;
        }

        /// <summary>
        /// Gets the access token.
        /// </summary>
        public string AccessToken { get; }
    }
}
