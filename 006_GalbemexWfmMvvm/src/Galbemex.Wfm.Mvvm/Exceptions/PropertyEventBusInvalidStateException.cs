/*
 * Exception thrown once the property event bus has recorded an error, marking the view model as no
 * longer usable.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Galbemex.Wfm.Mvvm.Exceptions
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class PropertyEventBusInvalidStateException : ViewModelException
    {
        public PropertyEventBusInvalidStateException() : base("The view model has entered an invalid state due to exceptions in internal code, it is no longer safe to use")
        {
        }
    }
}
