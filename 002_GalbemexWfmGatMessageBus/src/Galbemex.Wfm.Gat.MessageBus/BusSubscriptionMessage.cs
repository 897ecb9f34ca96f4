namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// When a subscription is created (or removed) for a given message type, this message is sent into the bus
    /// to notify a bus status message was sent into the bus for a given type
    /// </summary>
    public abstract class BusSubscriptionMessage<T>
    {
    }
}
