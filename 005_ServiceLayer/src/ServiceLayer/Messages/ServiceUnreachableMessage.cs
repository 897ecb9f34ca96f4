namespace Galbemex.Wfm.LanreRix.ServiceLayer.Messages;

/// <summary>
/// When sent, the service could not be reached.
/// </summary>
public sealed class ServiceUnreachableMessage
{
    public ServiceUnreachableMessage(string reason)
    {
        Reason = reason;
    }

    /// <summary>
    /// Gets why the service is considered unreachable.
    /// </summary>
    public string Reason { get; }
}
