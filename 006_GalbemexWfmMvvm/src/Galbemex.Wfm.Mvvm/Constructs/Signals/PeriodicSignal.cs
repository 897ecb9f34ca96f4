/*
 * Pulses repeatedly at a fixed interval. Start creates a fresh DeferDelayer and Stop disposes it,
 * so the signal counts as enabled exactly while a delayer exists. Each tick pulses and then
 * restarts the delay, so every interval is counted from the end of the previous pulse.
 */
using System;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.Throttling;
using System.Diagnostics.CodeAnalysis;

namespace Galbemex.Wfm.Mvvm.Constructs.Signals
{
    [ExcludeFromCodeCoverage]
	public sealed class PeriodicSignal : Signal, IPeriodicSignal
	{
		private DeferDelayer _Delayer;
		private int _IntervalMilliseconds;

		public PeriodicSignal(IOwnerContext ownerContext, TimeSpan interval, bool autoStart)
			: base(ownerContext.PropertyEventBus)
		{
			// Fractions are truncated: 0.5 ms becomes 0 and throws, while 1.9 ms becomes 1.
			if ((int) interval.TotalMilliseconds <= 0)
				throw new ArgumentOutOfRangeException("interval", "interval must be at least 1 millisecond");

			_IntervalMilliseconds = (int) interval.TotalMilliseconds;

			if (autoStart)
				Start();
		}

		public bool Enabled
		{
			get
			{
				if (IsDisposed)
					return false;

				return _Delayer != null;
			}
			set
			{
				AssertNotDisposed();

				if (value)
					Start();
				else
					Stop();
			}
		}

		public int IntervalMilliseconds
		{
			get { return _IntervalMilliseconds; }
			set
			{
				AssertNotDisposed();

				// A running signal is restarted with Start's default pulseImmediately, so changing
				// the interval pulses at once.
				_IntervalMilliseconds = value;

				if (Enabled)
				{
					Stop();
					Start();
				}
			}
		}

		public void Stop()
		{
			AssertNotDisposed();

			if (_Delayer == null)
				return;

			_Delayer.Dispose();
			_Delayer = null;
		}

		public void Start(bool pulseImmediately = true)
		{
			AssertNotDisposed();

			// Disposes any previous delayer first, so two delayers never tick together.
			Stop();

			_Delayer = new DeferDelayer(IntervalMilliseconds);
			_Delayer.DelayedEvent += DelayerTick;

			if (pulseImmediately)
				DelayerTick(null, null);
			else
				_Delayer.StartDelay();
		}

		private void DelayerTick(object sender, EventArgs e)
		{
			// Ignores ticks that arrive after Stop.
			if (_Delayer == null)
				return;

			Pulse();

			// Checked again because a handler of this pulse may have called Stop.
			if (_Delayer != null)
				_Delayer.StartDelay();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// free managed resources
			if (!disposing)
				return;

			Stop();
		}
	}
}
