/*
 * Pulses at once each time any of the given properties changes, through a write subscription on
 * the event bus. It reports exactly those properties as its dependencies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.Interfaces.Implementation;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Signals
{
	public class DependentSignal : Signal, IPropertyWriteObserver, IDependentProperty
	{
		private readonly IProperty[] _Properties;
		private readonly IDisposable _WriteSubscription;

		public DependentSignal(IPropertyEventBus propertyEventBus, IProperty[] properties)
			: base(propertyEventBus)
		{			
			_WriteSubscription = PropertyEventBus.SubscribeToWrites(this, properties);
			_Properties = properties;
		}

		void IPropertyWriteObserver.OnChanging(IProperty property)
		{ /* noop */ }

		void IPropertyWriteObserver.OnChanged(IProperty property)
		{
			Pulse();
		}

		public bool DependsOn(IProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");

			// Uses Contains, which compares with Equals, whereas DelayedSignal compares by
			// reference.
			return _Properties.Contains(property);
		}

		public IEnumerable<IProperty> GetDependencies()
		{
			// Returns the array passed to the constructor, not a copy.
			return _Properties;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// free managed resources
			if (!disposing)
				return;

			_WriteSubscription.Dispose();
		}
	}
}
