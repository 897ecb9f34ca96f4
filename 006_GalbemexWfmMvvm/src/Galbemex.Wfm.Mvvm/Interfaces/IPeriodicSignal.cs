/*
 * A signal with an enable flag, a millisecond interval, and Start/Stop controls.
 */
namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IPeriodicSignal : ISignal {
        bool Enabled { get; set; }
        int IntervalMilliseconds { get; set; }
        void Start(bool pulseImmediately = true);
        void Stop();
    }
}
