/*
 * Pairs one validator with one annotator in a holder that cannot be changed, and rejects null for
 * either argument, so both properties are always set after construction.
 */
using System;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.Constructs.Annotations
{
	public class AnnotatedValidator : IAnnotatedValidator
	{
		public AnnotatedValidator(IValidator validator, IAnnotator annotator)
		{
			if (validator == null)
			{
				throw new ArgumentNullException(nameof(validator));
			}

			if (annotator == null)
			{
				throw new ArgumentNullException(nameof(annotator));
			}

			Validator = validator;
			Annotator = annotator;
		}

		public IValidator Validator { get; }

		public IAnnotator Annotator { get; }
	}
}
