namespace Galbemex.Wfm.LanreRix.Data.Messages
{
    /// <summary>
    /// When sent, the service is reachable.
    /// </summary>
    public sealed class ServiceReachableMessage
    {
    }
}
