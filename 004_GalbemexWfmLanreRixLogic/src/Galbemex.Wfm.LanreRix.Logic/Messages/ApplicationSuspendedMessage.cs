namespace Galbemex.Wfm.LanreRix.Logic.Messages;

/// <summary>
/// Message that is published when the application is suspended
/// </summary>
public sealed class ApplicationSuspendedMessage
{
    public ApplicationSuspendedMessage(DateTime suspendedDateTime)
    {
        SuspendedDateTime = suspendedDateTime;
    }

    /// <summary>
    /// Stored exactly as passed; its DateTimeKind is not converted.
    /// </summary>
    public DateTime SuspendedDateTime { get; }
}
