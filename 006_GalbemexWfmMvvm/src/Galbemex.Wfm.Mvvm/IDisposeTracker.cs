/*
 * Internal contract: Track takes any object and returns an IDisposable handle.
 */
using System;

namespace Galbemex.Wfm.Mvvm {
    internal interface IDisposeTracker {
        IDisposable Track(object instance);
    }
}
