/*
 * A serializable base for recursion errors, which only derived types can construct, and only with
 * a message.
 */
using System;
using System.Diagnostics.CodeAnalysis;
namespace Galbemex.Wfm.Mvvm.Exceptions
{
	[Serializable]
	[ExcludeFromCodeCoverage]
	public class RecursiveViewModelException : ViewModelException
	{
		protected RecursiveViewModelException(string message)
			: base(message)
		{
		}
	}
}
