/*
 * A boolean computed property holding the result of the given expression, evaluated once in the
 * constructor by Recompute. IsValid reports a read and PeekIsValid does not. ValidatorParameters
 * only holds an expression and rejects null.
 */
using System;
using Galbemex.Wfm.Mvvm.Constructs.ComputedProperties;
using Galbemex.Wfm.Mvvm.Delegates;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Validation
{
	public sealed class Validator : ComputedPropertyBase<bool>, IValidator
	{
		public Validator(IPropertyEventBus propertyEventBus, Func<bool> expression)
			: base(propertyEventBus, expression.ToComputedResultFunc())
		{
			Recompute();
		}

		public bool IsValid
		{
			get { return InternalValue; }
		}

		public bool PeekIsValid
		{
			get { return PeekInternalValue; }
		}
	}

	internal class ValidatorParameters : IValidatorParameters
	{
		private readonly Func<bool> _Expression;

		public ValidatorParameters(Func<bool> expression)
		{
			if (expression == null)
				throw new ArgumentNullException("expression");

			_Expression = expression;
		}

		public Func<bool> Expression
		{
			get { return _Expression; }
		}
	}
}
