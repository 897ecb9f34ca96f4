/*
 * Property<T> is a readable and writable value whose storage and notifications live in
 * PropertyBase<T>. A write goes through SetValueAndOwnership. That method ignores an equal value,
 * raises changing, stores the value and its ownership flag, raises changed, and only then disposes
 * the replaced value if it was owned. Values written through Value are never owned; owned values
 * come from ComputedResult. Disposing the property also disposes an owned current value.
 */
using System;
using System.Collections.Generic;
using Galbemex.Wfm.Mvvm.Delegates;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Properties
{
	public sealed class Property<T> : PropertyBase<T>, IProperty<T>
	{
		public Property(IPropertyEventBus propertyEventBus, T initialValue = default(T))
			: base(propertyEventBus, initialValue)
		{}

		public T PeekValue
		{
			get { return PeekInternalValue; }
		}

		public T Value
		{
			get { return InternalValue; }
			// Values assigned here are marked unowned, so replacing them or disposing the property
			// never disposes them.
			set { SetValueAndOwnership(value, false); }
		}

		object IReadableProperty.PeekValue
		{
			get { return PeekValue; }
		}

		object IReadableProperty.Value
		{
			get { return Value; }
		}

		object IWritableProperty.Value
		{
			// The cast throws InvalidCastException for a wrong type, and throws
			// NullReferenceException when null is unboxed to a value type.
			set { Value = (T) value; }
		}
	}

	public class PropertyBase<T> : PropertyBase
	{
		private T _Value;
		/// <summary>
		/// Decides whether the current value is disposed when it is replaced or when the property
		/// is disposed.
		/// </summary>
		private bool _OwnsValue;

		public PropertyBase(IPropertyEventBus propertyEventBus, T initialValue = default(T))
			: base(propertyEventBus)
		{
			if (propertyEventBus == null)
				throw new ArgumentNullException("propertyEventBus");

			_Value = initialValue;
		}

		protected T PeekInternalValue
		{
			get
			{
				OnPeekingInternalValue();
				return _Value;
			}
		}

		protected T InternalValue
		{
			get
			{
				OnReadingInternalValue();
				return _Value;
			}
		}

		protected void SetValueAndOwnership(ComputedResult<T> result)
		{
			SetValueAndOwnership(result.Value, result.IsDisposableOwnedByComputed);
		}

		protected void SetValueAndOwnership(T value, bool ownsValue)
		{
			// Runs before AssertNotDisposed, so writing an equal value to a disposed property does
			// not throw. An equal value written with a different ownership flag also leaves the
			// flag unchanged.
			if (EqualityComparer<T>.Default.Equals(_Value, value))
				return;

			AssertNotDisposed();
			// Captured before the fields are overwritten. It runs only after
			// OnChangedInternalValue, so the old value is disposed once the change notices are
			// done.
			var actionToDisposeCurrentValue = GetDisposeActionForCurrentValue();
			OnChangingInternalValue();
			_Value = value;
			_OwnsValue = ownsValue;
			OnChangedInternalValue();
			
			if (actionToDisposeCurrentValue != null)
				actionToDisposeCurrentValue();
		}

		private Action GetDisposeActionForCurrentValue()
		{
			if (!_OwnsValue)
				return null;

			var disposable = _Value as IDisposable;
			if (disposable != null)
				return disposable.Dispose;

			// For a collection, each item is disposed but the collection object itself is not.
			var disposableCollection = _Value as IEnumerable<IDisposable>;
			if (disposableCollection != null)
			{
				return () =>
						{
							foreach (var disposableItem in disposableCollection)
							{
								disposableItem.Dispose();
							}
						};
			}

			return null;
		}

		private void DisposeCurrentValueIfNecessary()
		{
			var action = GetDisposeActionForCurrentValue();
			if (action != null)
				action();
		}

		protected virtual void OnPeekingInternalValue()
		{
		}

		protected virtual void OnReadingInternalValue()
		{
			OnRead();
		}

		protected virtual void OnChangingInternalValue()
		{
			OnChanging();
		}

		protected virtual void OnChangedInternalValue()
		{
			OnChanged();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			DisposeCurrentValueIfNecessary();
		}
	}
}
