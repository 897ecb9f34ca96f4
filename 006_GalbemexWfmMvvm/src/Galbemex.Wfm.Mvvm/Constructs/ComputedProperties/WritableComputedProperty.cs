/*
 * Computed property that also accepts writes: reading evaluates the getter lazily, and writing
 * hands the value to the required setter delegate. A written value becomes visible only once the
 * getter, run again after a dependency change, returns it.
 */
using Galbemex.Wfm.Mvvm.Delegates;
using Galbemex.Wfm.Mvvm.Constructs.Properties;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.ComputedProperties
{
	public sealed class WritableComputedProperty<T> : ComputedPropertyBase<T>, IProperty<T>
	{
		public WritableComputedProperty(IPropertyEventBus propertyEventBus, ComputedGetter<T> getter, ComputedSetter<T> setter) : base(propertyEventBus, getter, setter)
		{
			if (setter == null)
			{
				throw new System.ArgumentNullException(nameof(setter));
			}

			// Force a recompute
			Recompute();
		}

		public T PeekValue => PeekInternalValue;

		public T Value
		{
			get => InternalValue;
			set
			{
				AssertNotDisposed();

				InternalValue = value;
			}
		}

		object IReadableProperty.PeekValue => PeekValue;

		object IReadableProperty.Value => Value;

		/// <summary>
		/// The cast throws InvalidCastException for a value of another type, and
		/// NullReferenceException for null when T is a value type.
		/// </summary>
		object IWritableProperty.Value { set => Value = (T) value; }

		public static implicit operator T(WritableComputedProperty<T> property)
		{
			if (property == null)
			{
				throw new System.ArgumentNullException(nameof(property));
			}

			return property.Value;
		}
	}
}
