/*
 * Raises DelayedEvent after a set delay on the synchronization context of the creating thread. A
 * one-shot timer elapses on a pool thread and posts to the captured context. There the delayer
 * checks thread affinity, stops the timer and raises the event. Construction needs a current
 * SynchronizationContext.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Galbemex.Wfm.Mvvm.Throttling
{
	[ExcludeFromCodeCoverage]
	public abstract class DelayerBase : DisposableMvvmBase, IDelayer
	{
		public event EventHandler DelayedEvent;

		private readonly Timer _Timer;
		private readonly SynchronizationContext _SynchronizationContext;
		private readonly int _MillisecondsDelay;
		private readonly ThreadAffinity _Affinity;

		protected DelayerBase(int milliseconds)
		{
			if (milliseconds < 0)
				throw new ArgumentOutOfRangeException("milliseconds", "milliseconds cannot be negative");
			_MillisecondsDelay = milliseconds;
			var currentSynchronizationContext = SynchronizationContext.Current;
			if (currentSynchronizationContext == null)
				throw new NotSupportedException("Delayed constructs need a current SynchronizationContext (SynchronizationContext.Current is null)");
			_SynchronizationContext = currentSynchronizationContext;
			// Created disabled, with -1 due time and period; StartDelay arms it for a single run.
			_Timer = new Timer(_ => OnElapsed(), null, -1, -1);
			_Affinity = ThreadAffinity.CurrentThread();
		}

		private void OnElapsed()
		{
			if (IsDisposed)
				return;

			_SynchronizationContext.Post(_ =>
			{
				// Checked again because disposal may happen between posting and running.
				if (IsDisposed)
					return;
				// This should not happen, but better safe than sorry.
				_Affinity.Check("Cross-thread operation not valid: Recomputing a throttled computed is not performed on the same thread that owns the computed object");
				Fire();
			}, null);
		}

		private void Fire()
		{
			StopDelay();
			OnDelayedEvent();
		}

		private void OnDelayedEvent()
		{
			var handler = DelayedEvent;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		public virtual void StartDelay()
		{
			// A zero delay skips the timer but still posts, so the event arrives later through the
			// context rather than inside this call.
			if (_MillisecondsDelay == 0)
			{
				OnElapsed();
				return;
			}
			// Each call resets the due time, so repeated calls push the event back by the full
			// delay.
			_Timer.Change(_MillisecondsDelay, -1);
		}

		public virtual void StopDelay()
		{
			_Timer.Change(-1, -1);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (!disposing)
				return;
			_Timer.Dispose();
		}
	}
}
