using Galbemex.Wfm.Gat.MessageBus;

namespace LanreRix.Configurations;

/// <summary>
///     The message bus the app uses in its demo state: the app's bus, with every message checked before it is passed on.
/// </summary>
public interface IDebugBus : IBus
{
}
