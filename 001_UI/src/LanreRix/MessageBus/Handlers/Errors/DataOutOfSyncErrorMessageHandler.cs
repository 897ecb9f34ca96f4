using Galbemex.Wfm.Gat.MessageBus;
using Galbemex.Wfm.LanreRix.Logic.Messages;
using LanreRix.Resources;

namespace LanreRix.MessageBus.Handlers.Errors;

/// <summary>
///     The data the request was based on has changed on the server: tells the user and has the cached data refreshed.
/// </summary>
public sealed class DataOutOfSyncErrorMessageHandler : ErrorCodeMessageHandlerBase
{
    private readonly IBus _Bus;

    public DataOutOfSyncErrorMessageHandler(IBus bus)
        : base("data_out_of_sync", () => AppLocalization.Alert_DataOutOfSync)
    {
        _Bus = bus ?? throw new ArgumentNullException(nameof(bus));
    }

    protected override void OnHandle(string? errorCode)
    {
        _Bus.Publish(new DataOutOfSyncMessage());
    }
}
