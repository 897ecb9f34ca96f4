/*
 * Disposes a wrapped disposable once a counted number of releases has arrived.
 */
using System;
using System.Threading;

namespace Galbemex.Wfm.Gat.MessageBus
{
    internal class DisposableTracker
    {
        private readonly IDisposable _Disposable;
        private int _ReferenceCount;

        public DisposableTracker(IDisposable disposable, int referenceCount)
        {
            _Disposable = disposable;
            _ReferenceCount = referenceCount;
        }

        public void Release()
        {
            // Atomic decrement: from a count of 2, only the second Release hits zero and disposes.
            if (Interlocked.Decrement(ref _ReferenceCount) == 0)
                _Disposable.Dispose();
        }
    }
}
