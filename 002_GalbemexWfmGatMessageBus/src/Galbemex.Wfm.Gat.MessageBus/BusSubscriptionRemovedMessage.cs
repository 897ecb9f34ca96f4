namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// A simple message used to communicate that a subscription of type <typeparamref name="T"/> was removed from the bus
    /// </summary>
    public class BusSubscriptionRemovedMessage<T> : BusSubscriptionMessage<T>
    {
    }
}
