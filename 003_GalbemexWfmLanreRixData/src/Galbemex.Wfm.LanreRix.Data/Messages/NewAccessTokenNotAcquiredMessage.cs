namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    /// <summary>
    /// When sent, an new access token was not acquired.
    /// </summary>
    public sealed class NewAccessTokenNotAcquiredMessage
    {
    }
}
