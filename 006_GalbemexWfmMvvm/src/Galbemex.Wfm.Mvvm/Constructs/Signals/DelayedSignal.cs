/*
 * Pulses some time after its source property changes, with the timing left to an IDelayer. It
 * subscribes to the source's writes, and each change starts the delay. The delayer's event calls
 * Pulse, which first stops the delay and then raises changing and changed. CompleteNow pulses at
 * once, and the only dependency it reports is the source.
 */
using System;
using System.Collections.Generic;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.Interfaces.Implementation;
using Galbemex.Wfm.Mvvm.PropertyObservation;
using Galbemex.Wfm.Mvvm.Throttling;

namespace Galbemex.Wfm.Mvvm.Constructs.Signals
{
	public class DelayedSignal : Signal, IPropertyWriteObserver, IDelayedProperty, IDependentProperty
	{
		private readonly IProperty _Source;
		private readonly IDelayer _Delayer;
		private readonly IDisposable _WriteSubscription;

		public DelayedSignal(IPropertyEventBus propertyEventBus, IProperty source, IDelayer delayer)
			: base(propertyEventBus)
		{
			if (source == null)
				throw new ArgumentNullException("source");

			if (delayer == null)
				throw new ArgumentNullException("delayer");

			_Source = source;
			_WriteSubscription = PropertyEventBus.SubscribeToWrites(this, source);
			_Delayer = delayer;
			_Delayer.DelayedEvent += OnDelayedSignal;
		}

		private void OnDelayedSignal(object sender, EventArgs e)
		{
			Pulse();
		}

		void IPropertyWriteObserver.OnChanging(IProperty property)
		{ /* noop */ }

		void IPropertyWriteObserver.OnChanged(IProperty property)
		{
			_Delayer.StartDelay();
		}

		public override void Pulse()
		{
			// Stopping first keeps a running delay from producing a second pulse after an explicit
			// Pulse or CompleteNow.
			_Delayer.StopDelay();
			base.Pulse();
		}

		void IDelayedProperty.CompleteNow()
		{
			Pulse();
		}

		public bool DependsOn(IProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");

			// Compares by reference, not by Equals.
			return ReferenceEquals(property, _Source);
		}

		public IEnumerable<IProperty> GetDependencies()
		{
			yield return _Source;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// free managed resources
			if (!disposing)
				return;

			// Ends the write subscription and detaches from the delayer, so later delayer events
			// no longer reach this signal.
			_WriteSubscription.Dispose();
			_Delayer.DelayedEvent -= OnDelayedSignal;
		}
	}
}
