/*
 * Declares a delay that callers start or stop, reporting through DelayedEvent.
 */
using System;

namespace Galbemex.Wfm.Mvvm.Throttling
{
    public interface IDelayer
    {
        void StartDelay();
        void StopDelay();

        event EventHandler DelayedEvent;
    }
}
