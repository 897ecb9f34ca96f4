/*
 * Keeps a boolean that is true while at least one of a given set of properties is pending. The
 * constructor registers itself with the event bus as the pending observer of those properties. It
 * then seeds its set from any that already report being pending, and computes the first value.
 * OnPending and OnCompleted add or remove one property and recompute. Reading IsActive reports a
 * read to the bus, while PeekIsActive returns the value without one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.Interfaces.Implementation;
using Galbemex.Wfm.Mvvm.InternalHelpers;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Properties
{
	public sealed class ActivityProperty : PropertyBase, IReadableProperty<bool>, IPropertyPendingObserver, IActivityProperty
	{
		private readonly IDisposable _PendingSubscription;
		private bool _IsActive;
		/// <summary>
		/// Compares by reference, so two distinct properties that are equal by value are tracked
		/// separately. Because it is a set, a repeated OnPending for one property counts once, and
		/// a single OnCompleted removes it.
		/// </summary>
		private readonly HashSet<IProperty> _PendingProperties = new HashSet<IProperty>(new ReferenceComparer<IProperty>());

		public ActivityProperty(IPropertyEventBus propertyEventBus, IProperty[] properties)
			: base(propertyEventBus)
		{
			if (properties == null)
				throw new ArgumentNullException("properties");

			_PendingSubscription = PropertyEventBus.SubscribeToPending(this, properties);

			// Only properties implementing IExposePending can be found pending here; any others
			// join the set only through a later OnPending.
			foreach (var exposePending in properties.OfType<IExposePending>())
			{
				if (exposePending.IsPending)
					_PendingProperties.Add((IProperty) exposePending);
			}

			UpdateIsActive();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// free managed resources
			if (!disposing)
				return;

			// Runs only on explicit disposal, ending the pending subscription made in the
			// constructor.
			_PendingSubscription.Dispose();
		}

		void IPropertyPendingObserver.OnPending(IProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");

			_PendingProperties.Add(property);
			UpdateIsActive();
		}

		void IPropertyPendingObserver.OnCompleted(IProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");

			_PendingProperties.Remove(property);
			UpdateIsActive();
		}

		private void UpdateIsActive()
		{
			IsActive = _PendingProperties.Count > 0;
		}

		bool IReadableProperty<bool>.Value
		{
			get { return IsActive; }
		}

		bool IReadableProperty<bool>.PeekValue
		{
			get { return PeekIsActive; }
		}

		object IReadableProperty.PeekValue
		{
			get { return PeekIsActive; }
		}

		object IReadableProperty.Value
		{
			get { return IsActive; }
		}

		public bool IsActive
		{
			get
			{
				OnRead();
				return _IsActive;
			}
			private set
			{
				// Setting the same value raises no change notices. For example, a second property
				// going pending while already active leaves IsActive true and silent.
				if (_IsActive == value)
					return;

				OnChanging();
				_IsActive = value;
				OnChanged();
			}
		}

		public bool PeekIsActive
		{
			get { return _IsActive; }
		}

		/// <summary>
		/// Throws on null rather than yielding false, and counts as a read of IsActive.
		/// </summary>
		public static implicit operator bool(ActivityProperty property)
		{
			if (property == null)
				throw new ArgumentNullException("property");

			return property.IsActive;
		}
	}
}
