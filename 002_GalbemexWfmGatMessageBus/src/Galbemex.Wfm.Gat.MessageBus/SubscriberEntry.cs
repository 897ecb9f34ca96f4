/*
 * Holds one subscription's notifier, optional filter, optional wrapper and priority, and delivers
 * a message through them. Dispatch runs delivery inside the wrapper when one is set, otherwise
 * directly; delivery checks the filter, notifies, then releases the tracker, if any, even when
 * filtering or notifying throws.
 */
namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// An entry for a subscriber
    /// </summary>
    internal class SubscriberEntry
    {
        private readonly ISubscriberNotifier _Notifier;
        private readonly IMessageFilter _Filter;
        private readonly INotificationWrapper _Wrapper;
        private readonly int _Priority;

        public SubscriberEntry(ISubscriberNotifier notifier, IMessageFilter filter, INotificationWrapper wrapper, int priority)
        {
            _Notifier = notifier;
            _Filter = filter;
            _Wrapper = wrapper;
            _Priority = priority;
        }

        public void Dispatch(object message, DisposableTracker tracker)
        {
            if (_Wrapper != null)
            {
                _Wrapper.Execute(() => InternalDispatch(message, tracker));
                return;
            }

            InternalDispatch(message, tracker);
        }

        private void InternalDispatch(object message, DisposableTracker tracker)
        {
            try
            {
                if (_Filter != null && !_Filter.IsInteresting(message))
                    return;
                _Notifier.Notify(message);
            }
            finally
            {
                // Releasing in finally makes each delivery count once toward the tracker, whether
                // the message was filtered out, notified or failed.
                tracker?.Release();
            }
        }

        public int Priority => _Priority;

        public override string ToString()
        {
            return _Notifier.ToString();
        }
    }
}
