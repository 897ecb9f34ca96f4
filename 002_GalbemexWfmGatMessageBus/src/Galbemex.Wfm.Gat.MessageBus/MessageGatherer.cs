using System;
using System.Collections.Generic;

namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// A simple utility class that hides an open subscription and stores
    /// any items sent into the bus that match <typeparamref name="T"/> into
    /// a list
    /// </summary>
    /// <typeparam name="T">Type of the message to accumulate</typeparam>
    public sealed class MessageGatherer<T> : List<T>,
        ISubscriber<T>,
        IDisposable
        where T : class
    {
        private readonly IDisposable _Subscription;

        /// <summary>
        /// Initializes the instance of the gatherer
        /// </summary>
        public MessageGatherer()
            : this(Bus.Default)
        {
        }

        /// <summary>
        /// Initializes the instance of the gatherer, for a specific bus
        /// </summary>
        public MessageGatherer(IBus bus)
        {
            if (bus == null)
                throw new ArgumentNullException(nameof(bus));

            _Subscription = bus.Subscribe<T>(this);
        }

        public void Notify(T message)
        {
            Add(message);
        }

        /// <summary>
        /// Frees the subscription by releasing it back to the bus
        /// </summary>
        public void Dispose()
        {
            _Subscription.Dispose();
        }
    }
}
