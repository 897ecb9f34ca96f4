/*
 * Lets callers react to writes of a property with plain delegates, and read or write a property's
 * value without knowing which interface it implements. The private subscription class registers
 * itself with the property's event bus for that property alone and forwards changing and changed
 * notifications to the delegates; disposing it removes that registration. The Try methods report
 * through their return value whether the property supports reading or writing.
 */
using System;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.ExtensionMethods
{
	public static class PropertyExtensions
	{
		private class PropertyChangeSubscription : DisposableMvvmBase, IPropertyWriteObserver
		{
			private readonly Action _ChangedAction;
			private readonly Action _ChangingAction;
			private readonly IDisposable _WriteSubscription;

			public PropertyChangeSubscription(IProperty property, Action changingAction, Action changedAction)
			{
				// At least one delegate is required; a null one is simply skipped when its
				// notification arrives. The reported parameter name is changedAction even when
				// both are null.
				if (changingAction == null && changedAction == null)
					throw new ArgumentNullException("changedAction", "Either changingAction or changedAction has to be non-null");
				_ChangingAction = changingAction;
				_ChangedAction = changedAction;
				// Subscribes only after both delegates are stored, so they are in place before the
				// bus can call back.
				_WriteSubscription = property.PropertyEventBus.SubscribeToWrites(this, property);
			}

			public void OnChanging(IProperty property)
			{
				if (_ChangingAction != null)
					_ChangingAction();
			}

			public void OnChanged(IProperty property)
			{
				if (_ChangedAction != null)
					_ChangedAction();
			}

			protected override void Dispose(bool disposing)
			{
				base.Dispose(disposing);
				if (!disposing)
					return;
				_WriteSubscription.Dispose();
			}
		}

		/// <summary>
		/// The returned object is the subscription itself, and disposing it ends the notifications.
		/// </summary>
		public static IDisposable Subscribe(this IProperty property, Action changedAction)
		{
			return new PropertyChangeSubscription(property, null, changedAction);
		}

		public static IDisposable Subscribe(this IProperty property, Action changingAction, Action changedAction)
		{
			return new PropertyChangeSubscription(property, changingAction, changedAction);
		}

		public static IDisposable SubscribeToChanging(this IProperty property, Action action)
		{
			return new PropertyChangeSubscription(property, action, null);
		}

		public static bool TryGetValue(this IProperty property, out object value)
		{
			// A property that is not an IReadableProperty yields false with value set to null.
			var readableProperty = property as IReadableProperty;
			if (readableProperty == null)
			{
				value = null;
				return false;
			}
			value = readableProperty.PeekValue;
			return true;
		}

		public static bool TrySetValue(this IProperty property, object value)
		{
			// Returns false without touching the property when it does not implement
			// IWritableProperty.
			var writableProperty = property as IWritableProperty;
			if (writableProperty == null)
				return false;
			writableProperty.Value = value;
			return true;
		}
	}
}
