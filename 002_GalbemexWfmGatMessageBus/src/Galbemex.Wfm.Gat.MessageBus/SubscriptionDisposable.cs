using System;
using System.Threading;

namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// A disposable class that disposes a subscription when itself is
    /// disposed
    /// </summary>
    internal class SubscriptionDisposable : IDisposable
    {
        private readonly Bus _Bus;
        private readonly Type _MessageType;
        private readonly SubscriberEntry _Entry;
        private int _IsDisposedFlag;

        /// <summary>
        /// Initializes the disposable to dispose the subscription in the bus
        /// </summary>
        public SubscriptionDisposable(Bus bus, Type messageType, SubscriberEntry entry)
        {
            _Bus = bus;
            _MessageType = messageType;
            _Entry = entry;
        }

        /// <summary>
        /// Unsubscribes the subscription from the bus. This takes
        /// a write lock, so is somewhat expensive to call
        /// </summary>
        public void Dispose()
        {
            if (Interlocked.Exchange(ref _IsDisposedFlag, 1) == 0)
                _Bus.Unsubscribe(_MessageType, _Entry);
        }
    }
}
