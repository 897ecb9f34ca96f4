/*
 * Adapts an Action to IDisposable: each Dispose call invokes the action, and the constructor
 * rejects null so Dispose never meets a null delegate.
 */
using System;

namespace Galbemex.Wfm.Mvvm
{
    internal sealed class ActionDisposable : IDisposable
    {
        private readonly Action _DisposeAction;

        public ActionDisposable(Action disposeAction)
        {
            if (disposeAction == null)
                throw new ArgumentNullException("disposeAction");

            _DisposeAction = disposeAction;
        }

        public void Dispose()
        {
            _DisposeAction();
        }
    }
}
