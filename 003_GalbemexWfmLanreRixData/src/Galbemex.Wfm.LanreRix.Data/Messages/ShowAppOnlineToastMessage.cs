namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    /// <summary>
    /// When sent, an online toast should be displayed.
    /// </summary>
    public sealed class ShowAppOnlineToastMessage
    {
    }
}
