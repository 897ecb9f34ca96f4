/*
 * Holds an annotation's type and message, both fixed at construction; a null message throws, while
 * the enum type is stored without a check.
 */
using System;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.Constructs.Annotations
{
	public class Annotation : IAnnotation
	{
		public Annotation(AnnotationType type, string message)
		{
			if (message == null)
			{
				throw new ArgumentNullException(nameof(message));
			}
			Type = type;
			Message = message;
		}

		public AnnotationType Type { get; }

		public string Message { get; }
	}
}
