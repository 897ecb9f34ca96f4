namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// A simple message used to communicate that a subscription of type <typeparamref name="T"/> was added to the bus
    /// </summary>
    public class BusSubscriptionCreatedMessage<T> : BusSubscriptionMessage<T>
    {
    }
}
