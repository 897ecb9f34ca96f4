/*
 * Bridges several event buses so that a read, write or error reported on one is replayed on all
 * the others. Each connected bus gets a subscriber that forwards its events to the connector,
 * which calls the matching handler on every other bus. Replaying an event makes the target bus
 * notify its own subscribers, including the connector's subscriber there. Per-kind in-flight sets
 * stop this echo: while a property's event of one kind is being relayed, the same kind of event
 * for that property is dropped, whichever bus it arrives from.
 */
using System;
using System.Collections.Generic;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.PropertyObservation
{
	public class PropertyEventBusConnector : DisposableMvvmBase
	{
		private class ConnectorSubscriber : DisposableMvvmBase, IPropertyReadObserver, IPropertyWriteObserver, IPropertyErrorObserver
		{
			private readonly IPropertyEventBus _EventBus;
			private readonly PropertyEventBusConnector _Connector;
			private readonly IDisposable _ReadSubscription;
			private readonly IDisposable _WriteSubscription;
			private readonly IDisposable _ErrorSubscription;

			public ConnectorSubscriber(IPropertyEventBus eventBus, PropertyEventBusConnector connector)
			{
				if (eventBus == null)
					throw new ArgumentNullException("eventBus");
				if (connector == null)
					throw new ArgumentNullException("connector");
				_EventBus = eventBus;
				_Connector = connector;
				// Only reads, writes and errors are relayed; pending and lifecycle events stay on
				// their own bus.
				_ReadSubscription = _EventBus.SubscribeToReads(this);
				_WriteSubscription = _EventBus.SubscribeToWrites(this);
				_ErrorSubscription = _EventBus.SubscribeToErrors(this);
			}

			#region IPropertyReadObserver Members

			public void OnRead(IProperty property)
			{
				_Connector.OnRead(_EventBus, property);
			}

			#endregion

			#region IPropertyWriteObserver Members

			public void OnChanging(IProperty property)
			{
				_Connector.OnChanging(_EventBus, property);
			}

			public void OnChanged(IProperty property)
			{
				_Connector.OnChanged(_EventBus, property);
			}

			#endregion

			#region IPropertyErrorObserver Members

			public void OnError(IProperty property, Exception exception)
			{
				_Connector.OnError(_EventBus, property, exception);
			}

			#endregion

			protected override void Dispose(bool disposing)
			{
				base.Dispose(disposing);
				if (!disposing)
					return;
				// Subscriptions are released in reverse order of creation.
				_ErrorSubscription.Dispose();
				_WriteSubscription.Dispose();
				_ReadSubscription.Dispose();
			}
		}

		/// <summary>
		/// Keyed by bus, so a bus can be connected only once.
		/// </summary>
		private readonly Dictionary<IPropertyEventBus, ConnectorSubscriber> _Subscribers = new Dictionary<IPropertyEventBus, ConnectorSubscriber>();
		/// <summary>
		/// One set per event kind, so relaying Changing for a property does not suppress its
		/// Changed relay.
		/// </summary>
		private readonly HashSet<IProperty> _ReadPropertiesInFlight = new HashSet<IProperty>(new ReferenceComparer<IProperty>());
		private readonly HashSet<IProperty> _ChangingPropertiesInFlight = new HashSet<IProperty>(new ReferenceComparer<IProperty>());
		private readonly HashSet<IProperty> _ChangedPropertiesInFlight = new HashSet<IProperty>(new ReferenceComparer<IProperty>());
		private readonly HashSet<IProperty> _ErrorPropertiesInFlight = new HashSet<IProperty>(new ReferenceComparer<IProperty>());

		public void Connect(IPropertyEventBus eventBus)
		{
			if (eventBus == null)
				throw new ArgumentNullException("eventBus");
			if (_Subscribers.ContainsKey(eventBus))
				throw new ArgumentException("The specified event bus is already registered with this connector");
			var subscriber = new ConnectorSubscriber(eventBus, this);
			_Subscribers.Add(eventBus, subscriber);
		}

		/// <summary>
		/// If the property is already in the set, returns null, which a using statement accepts and
		/// skips. Otherwise it marks the property and returns a handle that unmarks it when the
		/// relay ends, even if a bus throws.
		/// </summary>
		private IDisposable TrackInFlightProperty(HashSet<IProperty> trackerHashSet, IProperty property, out bool isInFlight)
		{
			if (trackerHashSet.Contains(property))
			{
				isInFlight = true;
				return null;
			}
			trackerHashSet.Add(property);
			isInFlight = false;
			return new ActionDisposable(() => trackerHashSet.Remove(property));
		}

		/// <summary>
		/// The using block keeps the property marked for the whole relay, covering any re-entrant
		/// calls it causes.
		/// </summary>
		private void OnRead(IPropertyEventBus sourceEventBus, IProperty property)
		{
			bool isInFlight;
			using (TrackInFlightProperty(_ReadPropertiesInFlight, property, out isInFlight))
			{
				if (isInFlight)
					return;
				InformOtherObservers(sourceEventBus, oo => oo.OnRead(property));
			}
		}

		private void OnChanging(IPropertyEventBus sourceEventBus, IProperty property)
		{
			bool isInFlight;
			using (TrackInFlightProperty(_ChangingPropertiesInFlight, property, out isInFlight))
			{
				if (isInFlight)
					return;
				InformOtherObservers(sourceEventBus, oo => oo.OnChanging(property));
			}
		}

		private void InformOtherObservers(IPropertyEventBus sourceEventBus, Action<IPropertyEventBus> action)
		{
			// The source bus is skipped so an event is not replayed where it came from.
			foreach (var observer in _Subscribers.Keys)
				if (observer != sourceEventBus)
					action(observer);
		}

		/// <summary>
		/// Example: bus A reports Changed for P; P enters the changed set and B.OnChanged(P) runs.
		/// B notifies the connector, which calls OnChanged(B, P), finds P in flight and returns, so
		/// A is not told again.
		/// </summary>
		private void OnChanged(IPropertyEventBus sourceEventBus, IProperty property)
		{
			bool isInFlight;
			using (TrackInFlightProperty(_ChangedPropertiesInFlight, property, out isInFlight))
			{
				if (isInFlight)
					return;
				InformOtherObservers(sourceEventBus, oo => oo.OnChanged(property));
			}
		}

		private void OnError(IPropertyEventBus sourceEventBus, IProperty property, Exception exception)
		{
			bool isInFlight;
			using (TrackInFlightProperty(_ErrorPropertiesInFlight, property, out isInFlight))
			{
				if (isInFlight)
					return;
				InformOtherObservers(sourceEventBus, oo => oo.OnError(property, exception));
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (!disposing)
				return;
			foreach (var subscriber in _Subscribers.Values)
				subscriber.Dispose();
		}
	}
}
