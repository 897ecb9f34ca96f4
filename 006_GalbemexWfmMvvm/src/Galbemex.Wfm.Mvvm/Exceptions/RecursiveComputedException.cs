/*
 * Exception for a recursive chain of computed values; the caller's message is appended on a new
 * line after a fixed heading.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Galbemex.Wfm.Mvvm.Exceptions
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class RecursiveComputedException : RecursiveViewModelException
    {
        public RecursiveComputedException(string message)
            : base("Recursive computed chain detected" + Environment.NewLine + message)
        {

        }
    }
}
