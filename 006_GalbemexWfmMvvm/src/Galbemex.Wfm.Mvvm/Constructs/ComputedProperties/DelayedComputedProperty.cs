/*
 * Read-only computed property whose recomputation after dependency changes is postponed through an
 * IDelayer. The constructor starts a delay instead of evaluating, though a read before the delay
 * fires still evaluates because the value starts stale. The implicit conversion reads Value and
 * throws on a null property.
 */
using System.Diagnostics.CodeAnalysis;
using Galbemex.Wfm.Mvvm.Delegates;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;
using Galbemex.Wfm.Mvvm.Throttling;

namespace Galbemex.Wfm.Mvvm.Constructs.ComputedProperties
{
	[ExcludeFromCodeCoverage]
	public sealed class DelayedComputedProperty<T> : DelayedComputedPropertyBase<T>, IReadableProperty<T>
	{
		public DelayedComputedProperty(IPropertyEventBus propertyEventBus, ComputedGetter<T> getter, IDelayer delayer) : base(propertyEventBus, getter, null, delayer)
		{
			TriggerRecomputeDueToPropertyChange();
		}

		public T PeekValue => PeekInternalValue;

		public T Value => InternalValue;

		object IReadableProperty.PeekValue => PeekValue;

		object IReadableProperty.Value => Value;

		public static implicit operator T(DelayedComputedProperty<T> property)
		{
			if (property == null)
			{
				throw new System.ArgumentNullException(nameof(property));
			}

			return property.Value;
		}
	}
}
