using System;

namespace Galbemex.Wfm.Gat.MessageBus
{
    /// <summary>
    /// A message filter that accepts a message only when the underlying filter (if any)
    /// and the predicate both accept it
    /// </summary>
    internal class WhenMessageFilter : IMessageFilter
    {
        private readonly IMessageFilter _UnderlyingFilter;
        private readonly Predicate<object> _Predicate;

        public WhenMessageFilter(IMessageFilter underlyingFilter, Predicate<object> predicate)
        {
            _UnderlyingFilter = underlyingFilter;
            _Predicate = predicate;
        }

        public bool IsInteresting(object message)
        {
            if (_UnderlyingFilter != null &&
                !_UnderlyingFilter.IsInteresting(message))
                return false;

            return _Predicate(message);
        }
    }
}
