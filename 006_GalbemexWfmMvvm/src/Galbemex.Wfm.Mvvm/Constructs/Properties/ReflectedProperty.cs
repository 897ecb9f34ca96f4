/*
 * Mirrors one named property of an INotifyPropertyChanged source as a read-only property. The
 * constructor looks up the member through TypeDescriptor and registers for its value-changed
 * notice. It then checks that the member's type fits T and copies the current value. Each notice
 * re-reads the member and stores it through SetValueAndOwnership, so observers hear of a change
 * only when the value differs.
 */
using System;
using System.ComponentModel;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.InternalHelpers;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Properties
{
	public sealed class ReflectedProperty<T> : PropertyBase<T>, IReadableProperty<T>
	{
		private readonly INotifyPropertyChanged _Source;
		private readonly string _SourcePropertyName;
		private readonly PropertyDescriptor _PropertyDescriptor;

		public ReflectedProperty(IPropertyEventBus propertyEventBus, INotifyPropertyChanged source, string sourcePropertyName)
			: base(propertyEventBus)
		{
			if (source == null)
				throw new ArgumentNullException("source");

			if (sourcePropertyName == null)
				throw new ArgumentNullException("sourcePropertyName");

			_Source = source;
			_SourcePropertyName = sourcePropertyName;

			var propertyDescriptor = TypeDescriptor.GetProperties(source)[sourcePropertyName];
			_PropertyDescriptor = propertyDescriptor;

			_PropertyDescriptor.AddValueChanged(_Source, SourcePropertyChanged);

			// The member's type may be T or derived from it. For example, a string member passes
			// when T is object.
			if (!typeof(T).IsAssignableFrom(propertyDescriptor.PropertyType))
				throw new InvalidOperationException("A ReflectedProperty<T> must reflect a property that has the same type as T");

			ReflectCurrentValue();
		}

		private void SourcePropertyChanged(object sender, EventArgs e)
		{
			ReflectCurrentValue();
		}

		private void ReflectCurrentValue()
		{
			var newValue = (T) _PropertyDescriptor.GetValue(_Source);
			// The source keeps ownership of the object, so this property never disposes it.
			SetValueAndOwnership(newValue, false);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// Only explicit disposal unregisters from the source's value-changed notice.
			if (disposing)
				_PropertyDescriptor.RemoveValueChanged(_Source, SourcePropertyChanged);
		}

		public T Value
		{
			get { return InternalValue; }
		}

		public T PeekValue
		{
			get { return PeekInternalValue; }
		}

		object IReadableProperty.Value
		{
			get { return Value; }
		}

		object IReadableProperty.PeekValue
		{
			get { return PeekValue; }
		}
	}
}
