/*
 * Command whose ability to execute follows a boolean property: it may execute only while that
 * property is true and not pending. It mirrors the source's pending state into a private
 * Property<bool>, combines the two in an inner computed property, and passes on that computed's
 * write notifications and the source's pending and completed notifications as its own, so
 * observers and CanExecuteChanged follow it. Dependency queries report the source plus whatever
 * the source lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.Interfaces.Implementation;
using Galbemex.Wfm.Mvvm.Constructs.ComputedProperties;
using Galbemex.Wfm.Mvvm.Constructs.Properties;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Commands
{
	public sealed class ComputedCommand : Command, IDependentProperty, IPropertyWriteObserver, IPropertyPendingObserver
	{
		private readonly IReadableProperty<bool> _CanExecuteProperty;
		private readonly IProperty<bool> _IsPending;
		private readonly IDisposable _WriteSubscription;
		private readonly IDisposable _PendingSubscription;

		private readonly IReadableProperty<bool> _InternalCanExecute;

		public ComputedCommand(IPropertyEventBus propertyEventBus, Action executeAction, IReadableProperty<bool> canExecuteProperty) : base(propertyEventBus, executeAction)
		{
			if (canExecuteProperty == null)
			{
				throw new ArgumentNullException(nameof(canExecuteProperty));
			}
			_CanExecuteProperty = canExecuteProperty;

			_PendingSubscription = propertyEventBus.SubscribeToPending(this, canExecuteProperty);
			// The starting pending flag is copied from the source, which must implement
			// IExposePending or the cast throws InvalidCastException; later updates arrive through
			// OnPending and OnCompleted.
			_IsPending = new Property<bool>(propertyEventBus, ((IExposePending)canExecuteProperty).IsPending);

			// The && short-circuits: while the flag is pending the source's Value is not read at
			// all and the result is false.
			_InternalCanExecute = new ComputedProperty<bool>(propertyEventBus, () => !_IsPending.Value && _CanExecuteProperty.Value);
			_WriteSubscription = propertyEventBus.SubscribeToWrites(this, _InternalCanExecute);
		}

		protected override bool GetCanExecute()
		{
			if (base.GetCanExecute() == false)
			{
				return false;
			}

			return _InternalCanExecute.Value;
		}

		void IPropertyPendingObserver.OnPending(IProperty property)
		{
			// The mirrored flag is updated before this command announces its own pending state, so
			// the combined value already reflects it.
			_IsPending.Value = true;

			OnPending();
		}

		void IPropertyWriteObserver.OnChanging(IProperty property)
		{
			OnChanging();
		}

		void IPropertyWriteObserver.OnChanged(IProperty property)
		{
			OnChanged();
		}

		void IPropertyPendingObserver.OnCompleted(IProperty property)
		{
			_IsPending.Value = false;

			OnCompleted();
		}

		public bool DependsOn(IProperty property)
		{
			if (property == _CanExecuteProperty)
			{
				return true;
			}

			// Sources that are not dependent properties answer false; comparing with true turns
			// the null from the conditional access into false.
			return (_CanExecuteProperty as IDependentProperty)?.DependsOn(property) == true;
		}

		public IEnumerable<IProperty> GetDependencies()
		{
			// The direct source comes first, then whatever the source itself lists; duplicates are
			// not removed.
			yield return _CanExecuteProperty;

			var dependencies = (_CanExecuteProperty as IDependentProperty)?.GetDependencies() ?? Enumerable.Empty<IProperty>();

			foreach (var dependency in dependencies)
			{
				yield return dependency;
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing == false)
			{
				return;
			}

			(_InternalCanExecute as IDisposable)?.Dispose();
			(_IsPending as IDisposable)?.Dispose();
			// All four objects are created in the constructor, so neither subscription is null
			// here.
			_PendingSubscription.Dispose();
			_WriteSubscription.Dispose();
		}
	}
}
