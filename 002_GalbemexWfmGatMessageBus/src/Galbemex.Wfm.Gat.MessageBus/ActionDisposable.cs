/*
 * Wraps a required callback in an IDisposable that runs it on the first Dispose only.
 */
using System;
using System.Threading;

namespace Galbemex.Wfm.Gat.MessageBus
{
    public class ActionDisposable : IDisposable
    {
        private Action _Action;

        public ActionDisposable(Action action)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            _Action = action;
        }

        public void Dispose()
        {
            // The atomic swap to null means later or concurrent Dispose calls find nothing to
            // invoke.
            Interlocked.Exchange(ref _Action, null)?.Invoke();
        }
    }
}
