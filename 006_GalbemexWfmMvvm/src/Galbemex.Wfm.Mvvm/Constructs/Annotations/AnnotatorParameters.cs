/*
 * Bundles a name with a delegate that produces an annotation, and checks both for null so later
 * consumers can read them without checks; the delegate is stored, never invoked here.
 */
using System;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.Constructs.Annotations
{
	internal class AnnotatorParameters : IAnnotatorParameters
	{
		private readonly string _Name;
		private readonly Func<IAnnotation> _AnnotationProvider;

		public AnnotatorParameters(string name, Func<IAnnotation> annotationProvider)
		{
			if (name == null)
			{
				throw new ArgumentNullException(nameof(name));
			}

			if (annotationProvider == null)
			{
				throw new ArgumentNullException(nameof(annotationProvider));
			}

			_Name = name;
			_AnnotationProvider = annotationProvider;
		}

		public string Name
		{
			get
			{
				return _Name;
			}
		}

		public Func<IAnnotation> AnnotationProvider
		{
			get
			{
				return _AnnotationProvider;
			}
		}
	}
}
