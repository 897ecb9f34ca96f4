namespace LanreRix.MessageBus.Handlers;

/// <summary>
///     Handles messages of the bus for the whole app; started once at the app's start.
/// </summary>
public interface IMessageHandler
{
    void Initialize();
}
