/*
 * Exposes a computed annotation whose value is whatever the supplied delegate returns, evaluated
 * through the computed-property base; the annotation counts as active whenever that value is
 * non-null.
 */
using System;
using Galbemex.Wfm.Mvvm.Constructs.ComputedProperties;
using Galbemex.Wfm.Mvvm.Delegates;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Annotations
{
	public sealed class Annotator : ComputedPropertyBase<IAnnotation>, IAnnotator
	{
		/// <summary>
		/// The base constructor only stores the wrapping lambda and does not call it, so this null
		/// check still fires before the first evaluation in Recompute.
		/// </summary>
		public Annotator(IPropertyEventBus propertyEventBus, Func<IAnnotation> annotation) :
			base(propertyEventBus, () => ComputedResult.UnownedValue(annotation()))
		{
			if (annotation == null)
			{
				throw new ArgumentNullException(nameof(annotation));
			}

			Recompute();
		}

		public IAnnotation PeekValue => PeekInternalValue;
		object IReadableProperty.Value => Value;
		object IReadableProperty.PeekValue => PeekValue;

		public IAnnotation Value => InternalValue;

		public bool PeekIsActive => PeekInternalValue != null;

		public bool IsActive => InternalValue != null;
	}
}
