/*
 * Turns the bus's connection failure messages into a single connection alert message on the same
 * bus, at most one every ten seconds whatever the mix of message types. Each Notify picks a
 * localized text, and Alert checks and stamps the time under a lock. Initialize subscribes once
 * and Dispose unsubscribes.
 */
using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Data.Messages;
using Galbemex.Wfm.LanreRix.ServiceLayer.Messages;
using LanreRix.Resources;

namespace LanreRix.MessageBus.Handlers;

/// <summary>
///     Tells the user, in the shell's connection alert, when the web API could not be reached, failed a request or refused
///     the app's access: one alert for the requests that fail together, not one a request.
/// </summary>
public sealed class ConnectionAlertMessageHandler : IMessageHandler, IDisposable,
    ISubscriber<CommunicationErrorMessage>,
    ISubscriber<ServiceUnreachableMessage>,
    ISubscriber<UnauthorizedAccessMessage>,
    ISubscriber<ForbiddenAccessMessage>,
    ISubscriber<NewAccessTokenNotAcquiredMessage>
{
    private static readonly TimeSpan AlertInterval = TimeSpan.FromSeconds(10);

    private readonly IBus _Bus;
    private readonly object _Lock = new();
    /// <summary>
    /// MinValue lets the first failure always raise an alert.
    /// </summary>
    private DateTime _LastAlertTime = DateTime.MinValue;
    private IDisposable? _Subscription;

    public ConnectionAlertMessageHandler(IBus bus)
    {
        _Bus = bus ?? throw new ArgumentNullException(nameof(bus));
    }

    public void Initialize()
    {
        // ??= makes a repeated Initialize do nothing while a subscription is held.
        _Subscription ??= _Bus.AutoSubscribe(this);
    }

    public void Notify(CommunicationErrorMessage message) => Alert(AppLocalization.Alert_ConnectionCommunicationErrorMessage);

    public void Notify(ServiceUnreachableMessage message) => Alert(AppLocalization.Alert_ConnectionServiceUnreachableMessage);

    public void Notify(UnauthorizedAccessMessage message) => Alert(AppLocalization.Alert_ConnectionUnauthorizedAccessMessage);

    public void Notify(ForbiddenAccessMessage message) => Alert(AppLocalization.Alert_ConnectionForbiddenAccessMessage);

    public void Notify(NewAccessTokenNotAcquiredMessage message) => Alert(AppLocalization.Alert_ConnectionNewAccessTokenNotAcquiredMessage);

    private void Alert(string message)
    {
        lock (_Lock)
        {
            // Example: failures at 0 s, 4 s and 11 s raise alerts at 0 and 11; the one at 4 is
            // dropped, not queued, and its text is lost.
            if (DateTime.UtcNow - _LastAlertTime < AlertInterval)
            {
                return;
            }

            _LastAlertTime = DateTime.UtcNow;
        }

        // Published outside the lock, which guards only the timestamp.
        _Bus.Publish(new ShowConnectionRelatedAlertMessage(AppLocalization.Alert_Connection, message, AppLocalization.Command_Confirm));
    }

    public void Dispose()
    {
        _Subscription?.Dispose();
        _Subscription = null;
    }
}
