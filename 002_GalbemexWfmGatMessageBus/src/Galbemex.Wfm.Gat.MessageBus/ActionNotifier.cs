/*
 * Adapts a delegate into an ISubscriberNotifier, so a subscriber entry can notify an action.
 */
using System;

namespace Galbemex.Wfm.Gat.MessageBus
{
    class ActionNotifier : ISubscriberNotifier
    {
        private readonly Action<object> _Action;

        public ActionNotifier(Action<object> action)
        {
            _Action = action;
        }

        public void Notify(object message)
        {
            _Action(message);
        }
    }
}
