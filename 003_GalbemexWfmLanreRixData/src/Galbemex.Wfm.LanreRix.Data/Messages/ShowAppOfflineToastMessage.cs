namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    /// <summary>
    /// When sent, an offline toast should be displayed.
    /// </summary>
    public sealed class ShowAppOfflineToastMessage
    {
    }
}
