/*
 * Central hub that receives lifecycle, read, write, pending, recompute and error events from
 * properties and fans each one out. Every event first goes to all monitors, which see every kind,
 * then to the subscribers of that kind. Reads are also handed to the innermost read tracker on a
 * stack, so a tracking scope sees only reads made while it is on top. Subscriptions and monitors
 * come back as disposables that undo the registration. Subscriptions limited to given properties
 * go to a helper bus built in the constructor along with two other helper observers; all three
 * receive this bus and are disposed with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.InternalHelpers;

namespace Galbemex.Wfm.Mvvm.PropertyObservation
{
	public class PropertyEventBus : DisposableMvvmBase, IPropertyEventBus, IPropertyObserver, IPropertyReadObserver, IPropertyWriteObserver, IPropertyErrorObserver, IPropertyPendingObserver, IPropertyRecomputingObserver, IPropertyObservable, IPropertyReadObservable, IPropertyWriteObservable, ISpecificPropertyWriteObservable, IPropertyErrorObservable, IPropertyPendingObservable, ISpecificPropertyPendingObservable
	{
		private readonly SpecificPropertyEventBus _SpecificPropertyEventBus;
		private readonly ThreadSafetyNetObserver _ThreadSafetyNet;
		private readonly PropertyEventBusErrorObserver _ErrorObserver;
		/// <summary>
		/// Sets use ReferenceComparer rather than the observers' own Equals. Adding an observer
		/// already present keeps one entry, and disposing either returned handle removes it.
		/// </summary>
		private readonly HashSet<IPropertyWriteObserver> _WriteObservers = new HashSet<IPropertyWriteObserver>(new ReferenceComparer<IPropertyWriteObserver>());
		private readonly HashSet<IPropertyPendingObserver> _PendingObservers = new HashSet<IPropertyPendingObserver>(new ReferenceComparer<IPropertyPendingObserver>());
		private readonly HashSet<IPropertyReadObserver> _ReadObservers = new HashSet<IPropertyReadObserver>(new ReferenceComparer<IPropertyReadObserver>());
		private readonly HashSet<IPropertyErrorObserver> _ErrorObservers = new HashSet<IPropertyErrorObserver>(new ReferenceComparer<IPropertyErrorObserver>());
		private readonly HashSet<IPropertyObserver> _Monitors = new HashSet<IPropertyObserver>(new ReferenceComparer<IPropertyObserver>());
		/// <summary>
		/// Only the top tracker receives reads, so nested TrackReads scopes must be disposed in
		/// reverse order of opening.
		/// </summary>
		private readonly Stack<IPropertyReadObserver> _ReadTrackers = new Stack<IPropertyReadObserver>();

		public PropertyEventBus()
		{
			_SpecificPropertyEventBus = new SpecificPropertyEventBus(this);
			_ThreadSafetyNet = new ThreadSafetyNetObserver(this);
			_ErrorObserver = new PropertyEventBusErrorObserver(this);
		}

		#region IPropertyErrorObserver Members

		/// <summary>
		/// The explicit implementation forwards to the private OnError, which repeats the null
		/// checks.
		/// </summary>
		void IPropertyErrorObserver.OnError(IProperty property, Exception exception)
		{
			if (property == null)
				throw new ArgumentNullException("property");
			if (exception == null)
				throw new ArgumentNullException("exception");
			OnError(property, exception);
		}

		#endregion

		public IDisposable TrackReads(IPropertyReadObserver tracker)
		{
			if (tracker == null)
				throw new ArgumentNullException("tracker");
			_ReadTrackers.Push(tracker);
			return new ActionDisposable(() =>
			{
				// Disposing out of LIFO order pops the wrong tracker and throws; the popped
				// tracker is not pushed back.
				if (_ReadTrackers.Pop() != tracker)
					throw new InvalidOperationException("SubscribeToReads calls and Dispose calls out of sync");
			});
		}

		public IDisposable AddMonitor(IPropertyObserver monitor)
		{
			if (monitor == null)
				throw new ArgumentNullException("monitor");
			_Monitors.Add(monitor);
			return new ActionDisposable(() => _Monitors.Remove(monitor));
		}

		private void OnError(IProperty property, Exception exception)
		{
			if (property == null)
				throw new ArgumentNullException("property");
			if (exception == null)
				throw new ArgumentNullException("exception");
			// Observer sets are copied with ToArray, so an observer may subscribe or unsubscribe
			// inside a callback. Monitors are enumerated live, so they must not be added or
			// removed while an event is dispatched.
			foreach (var monitor in _Monitors)
				monitor.OnError(property, exception);
			foreach (var observer in _ErrorObservers.ToArray())
				observer.OnError(property, exception);
		}

		#region IPropertyReadObserver Members

		void IPropertyReadObserver.OnRead(IProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");
			foreach (var monitor in _Monitors)
				monitor.OnRead(property);

			foreach (var observer in _ReadObservers.ToArray())
				observer.OnRead(property);

			// With no tracking scope open, the read ends here; otherwise only the innermost
			// tracker sees it.
			if (!_ReadTrackers.Any())
				return;

			_ReadTrackers.Peek().OnRead(property);
		}

		#endregion

		#region IPropertyPendingObserver Members

		void IPropertyPendingObserver.OnPending(IProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");
			foreach (var monitor in _Monitors)
				monitor.OnPending(property);
			foreach (var observer in _PendingObservers.ToArray())
				observer.OnPending(property);
		}

		#endregion

		#region IPropertyWriteObserver Members

		void IPropertyWriteObserver.OnChanging(IProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");
			foreach (var monitor in _Monitors)
				monitor.OnChanging(property);

			foreach (var observer in _WriteObservers.ToArray())
				observer.OnChanging(property);
		}

		#endregion

		#region IPropertyPendingObserver Members

		/// <summary>
		/// Completion goes to the same pending observers as OnPending, so each pending subscriber
		/// gets both halves.
		/// </summary>
		void IPropertyPendingObserver.OnCompleted(IProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");
			foreach (var monitor in _Monitors)
				monitor.OnCompleted(property);
			foreach (var observer in _PendingObservers.ToArray())
				observer.OnCompleted(property);
		}

		#endregion

		#region IPropertyWriteObserver Members

		/// <summary>
		/// Changed reaches the same write observers as OnChanging.
		/// </summary>
		void IPropertyWriteObserver.OnChanged(IProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");
			foreach (var monitor in _Monitors)
				monitor.OnChanged(property);
			foreach (var observer in _WriteObservers.ToArray())
				observer.OnChanged(property);
		}

		#endregion

		#region IPropertyReadObservable Members

		public IDisposable SubscribeToReads(IPropertyReadObserver subscriber)
		{
			if (subscriber == null)
				throw new ArgumentNullException("subscriber");
			_ReadObservers.Add(subscriber);
			return new ActionDisposable(() => _ReadObservers.Remove(subscriber));
		}

		#endregion

		#region IPropertyWriteObservable Members

		public IDisposable SubscribeToWrites(IPropertyWriteObserver subscriber)
		{
			if (subscriber == null)
				throw new ArgumentNullException("subscriber");
			_WriteObservers.Add(subscriber);
			return new ActionDisposable(() => _WriteObservers.Remove(subscriber));
		}

		#endregion

		#region IPropertyPendingObservable Members
		public IDisposable SubscribeToPending(IPropertyPendingObserver subscriber)
		{
			if (subscriber == null)
				throw new ArgumentNullException("subscriber");
			_PendingObservers.Add(subscriber);
			return new ActionDisposable(() => _PendingObservers.Remove(subscriber));
		}
		#endregion

		#region IPropertyErrorObservable Members

		public IDisposable SubscribeToErrors(IPropertyErrorObserver subscriber)
		{
			if (subscriber == null)
				throw new ArgumentNullException("subscriber");
			_ErrorObservers.Add(subscriber);
			return new ActionDisposable(() => _ErrorObservers.Remove(subscriber));
		}

		#endregion

		#region ISpecificPropertyWriteObservable Members

		/// <summary>
		/// Property-specific write subscriptions never enter _WriteObservers; the helper bus keeps
		/// them.
		/// </summary>
		public IDisposable SubscribeToWrites(IPropertyWriteObserver subscriber, IEnumerable<IProperty> properties)
		{
			return _SpecificPropertyEventBus.SubscribeToWrites(subscriber, properties);
		}

		#endregion

		#region ISpecificPropertyPendingObservable Members

		public IDisposable SubscribeToPending(IPropertyPendingObserver subscriber, IEnumerable<IProperty> properties)
		{
			return _SpecificPropertyEventBus.SubscribeToPending(subscriber, properties);
		}

		#endregion

		/// <summary>
		/// The three helpers are disposed only on explicit disposal, after the base class has run.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (!disposing)
				return;
			_SpecificPropertyEventBus.Dispose();
			_ErrorObserver.Dispose();
			_ThreadSafetyNet.Dispose();
		}

		/// <summary>
		/// Creating, disposed, exposed and recomputing events reach monitors only; no subscription
		/// kind exists for them.
		/// </summary>
		void IPropertyObserver.OnCreating(IProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");
			foreach (var monitor in _Monitors)
				monitor.OnCreating(property);
		}

		void IPropertyObserver.OnDisposed(IProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");
			foreach (var monitor in _Monitors)
				monitor.OnDisposed(property);
		}

		void IPropertyObserver.OnExposed(IProperty property, string name)
		{
			if (property == null)
				throw new ArgumentNullException("property");
			if (name == null)
				throw new ArgumentNullException("name");
			foreach (var monitor in _Monitors)
				monitor.OnExposed(property, name);
		}

		#region IPropertyObserver Members

		/// <summary>
		/// Public, unlike the other handlers, so it can be called directly on the bus; still, only
		/// monitors are informed.
		/// </summary>
		public void OnRecomputing(IProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");
			foreach (var monitor in _Monitors)
				monitor.OnRecomputing(property);
		}

		public void OnRecomputed(IProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");
			foreach (var monitor in _Monitors)
				monitor.OnRecomputed(property);
		}

		#endregion
	}
}
