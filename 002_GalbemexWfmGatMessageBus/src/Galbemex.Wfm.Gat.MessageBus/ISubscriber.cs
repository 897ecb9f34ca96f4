namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// An interface which uses reflection to auto-subscribe an instance into the bus to receive all messages
    /// of type <typeparamref name="T"/>
    /// </summary>
    /// <typeparam name="T">The message type the instance is interested in</typeparam>
    public interface ISubscriber<T>
    {
        /// <summary>
        /// The notification method the <see cref="IBus"/> uses to provide a message subscribed for
        /// </summary>
        /// <param name="message">The instance of the message that was published</param>
        void Notify(T message);
    }
}
