/*
 * Writable computed property with postponed recomputation: reads come from the getter after the
 * delayer fires or on a stale read, and writes go to the required setter delegate. The constructor
 * starts a delay instead of evaluating. The non-generic write casts the object to T and throws on
 * a wrong type, and the implicit conversion reads Value.
 */
using System.Diagnostics.CodeAnalysis;
using Galbemex.Wfm.Mvvm.Delegates;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;
using Galbemex.Wfm.Mvvm.Throttling;

namespace Galbemex.Wfm.Mvvm.Constructs.ComputedProperties
{
	[ExcludeFromCodeCoverage]
	public sealed class DelayedWritableComputedProperty<T> : DelayedComputedPropertyBase<T>, IProperty<T>
	{
		public DelayedWritableComputedProperty(IPropertyEventBus propertyEventBus, ComputedGetter<T> getter, ComputedSetter<T> setter, IDelayer delayer) : base(propertyEventBus, getter, setter, delayer)
		{
			if (setter == null)
			{
				throw new System.ArgumentNullException(nameof(setter));
			}

			TriggerRecomputeDueToPropertyChange();
		}

		public T PeekValue => PeekInternalValue;

		public T Value
		{
			get => InternalValue;
			set
			{
				AssertNotDisposed();

				// This runs the setter delegate; the stored value only changes when a later
				// recompute reads the getter.
				InternalValue = value;
			}
		}

		object IReadableProperty.PeekValue => PeekValue;

		object IReadableProperty.Value => Value;

		object IWritableProperty.Value { set => Value = (T) value; }

		public static implicit operator T(DelayedWritableComputedProperty<T> property)
		{
			if (property == null)
			{
				throw new System.ArgumentNullException(nameof(property));
			}

			return property.Value;
		}
	}
}
