/*
 * Forwards messages to an ISubscriber<T>, casting each to T first, so a non-null message of
 * another type makes the cast throw.
 */
namespace Galbemex.Wfm.Gat.MessageBus
{
    class InstanceNotifier<T> : ISubscriberNotifier
    {
        private readonly ISubscriber<T> _Subscriber;

        public InstanceNotifier(ISubscriber<T> subscriber)
        {
            _Subscriber = subscriber;
        }

        public void Notify(object message)
        {
            _Subscriber.Notify((T) message);
        }
    }
}
