/*
 * Computed property that postpones recomputation after dependency writes: a settled write starts
 * the delayer and marks the property delayed. Recompute then runs from the delayer's DelayedEvent,
 * from CompleteNow, or from any read of a stale value, and each time it first clears the delayed
 * flag and stops the delayer. Completion from pending dependencies is held back while delayed,
 * because the eventual recompute announces it.
 */
using System;
using Galbemex.Wfm.Mvvm.Delegates;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.Interfaces.Implementation;
using Galbemex.Wfm.Mvvm.PropertyObservation;
using Galbemex.Wfm.Mvvm.Throttling;

namespace Galbemex.Wfm.Mvvm.Constructs.ComputedProperties
{
	public class DelayedComputedPropertyBase<T> : ComputedPropertyBase<T>, IDelayedProperty
	{
		private readonly IDelayer _Delayer;
		private bool _IsDelayed;

		protected DelayedComputedPropertyBase(IPropertyEventBus propertyEventBus, ComputedGetter<T> getter, ComputedSetter<T> setter, IDelayer delayer) : base(propertyEventBus, getter, setter)
		{
			if (delayer == null)
			{
				throw new ArgumentNullException(nameof(delayer));
			}


			_Delayer = delayer;
			// The delayer keeps this object reachable through the handler until disposal removes
			// it.
			_Delayer.DelayedEvent += DelayedRecompute;
		}

		private void DelayedRecompute(object sender, EventArgs e)
		{
			Recompute();
		}

		protected override void Recompute()
		{
			// Runs even when base.Recompute finds nothing to do, so any recompute attempt,
			// including a stale read, cancels an outstanding delay.
			_IsDelayed = false;

			_Delayer.StopDelay();

			base.Recompute();
		}

		protected override void OnInternalCompleted(IProperty property)
		{
			// If we're delayed, we're still waiting for the timer to expire.
			// The completed is implicitly triggered when the recompute happen.
			if (_IsDelayed == false)
			{
				base.OnInternalCompleted(property);
			}
		}

		protected override void TriggerRecomputeDueToPropertyChange()
		{
			if (IsDisposed)
			{
				return;
			}

			_Delayer.StartDelay();
			_IsDelayed = true;
		}

		void IDelayedProperty.CompleteNow()
		{
			Recompute();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing == false)
			{
				return;
			}

			_Delayer.DelayedEvent -= DelayedRecompute;
		}
	}
}
