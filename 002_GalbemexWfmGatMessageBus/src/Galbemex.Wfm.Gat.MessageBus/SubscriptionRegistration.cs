using System;
using System.ComponentModel;

namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// The subscription registration type, so that subscriptions can be dynamically
    /// registered in the bus
    /// </summary>
    /// <typeparam name="T">Type of message the subscriber is interested in</typeparam>
    public class SubscriptionRegistration<T>
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ISubscriberNotifier Notifier { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public IMessageFilter Filter { get; set; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public INotificationWrapper Wrapper { get; set; }

        /// <summary>
        /// The priority in which messages are distributed to subscribers. Subscribers with the highest priority are provided
        /// messages before subscribers with lower priority
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// Sets the priority of the subscription
        /// </summary>
        public SubscriptionRegistration<T> WithPriority(int priority)
        {
            Priority = priority;
            return this;
        }

        /// <summary>
        /// Warning: for IBus implementors only
        /// </summary>
        internal SubscriberEntry ToEntry()
        {
            if (Notifier == null)
                throw new InvalidOperationException("Cannot subscribe to a message without specifying how to be notified");
            return new SubscriberEntry(Notifier, Filter, Wrapper, Priority);
        }
    }
}
