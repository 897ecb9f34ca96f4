using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.ComputedProperties
{
	/// <summary>
	/// A property class that tracks any reads of other <see cref="Mvvm.Interfaces.IProperty"/> instances in its configured getter
	/// and updates dependencies once <see cref="PropertyEventBus"/> has decided that one of the preconditions has been met
	/// </summary>
	/// <typeparam name="T">Property value type</typeparam>
	public sealed class ComputedProperty<T>
		: ComputedPropertyBase<T>,
		Interfaces.IReadableProperty<T>
	{
		/// <summary>
		/// Creates a instance of a computed property
		/// </summary>
		/// <param name="propertyEventBus">Event bus to which this property will relay its events through</param>
		/// <param name="getter">a custom getter to compute a value</param>
		public ComputedProperty(
			IPropertyEventBus propertyEventBus,
			Delegates.ComputedGetter<T> getter )
			: base( propertyEventBus, getter, null )
		{
			Recompute();
		}

		/// <inheritdoc />
		public T PeekValue => PeekInternalValue;

		/// <inheritdoc />
		public T Value => InternalValue;

		object Interfaces.IReadableProperty.PeekValue => PeekValue;

		object Interfaces.IReadableProperty.Value => Value;
	}
}
