/*
 * Base exception for view model errors, with the usual constructors plus the protected one used
 * during deserialization.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Galbemex.Wfm.Mvvm.Exceptions
{
	[Serializable]
	[ExcludeFromCodeCoverage]
	public class ViewModelException : Exception
	{
		public ViewModelException()
		{ }

		public ViewModelException(string message)
			: base(message)
		{ }

		public ViewModelException(string message, Exception innerException)
			: base(message, innerException)
		{ }

		protected ViewModelException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
