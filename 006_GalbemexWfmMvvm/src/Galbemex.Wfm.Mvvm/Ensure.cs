using System;

namespace Galbemex.Wfm.Mvvm
{
    internal class EnsuranceFailedException : InvalidOperationException
    {
        public EnsuranceFailedException()
        {
        }

        public EnsuranceFailedException(string message)
            : base(message)
        {
        }

        public EnsuranceFailedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected EnsuranceFailedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }

    /// <summary>
    /// Helper functions that allow assertion semantics in inline code
    /// (i.e., that allow casting null values to not null)
    /// </summary>
    internal static class Ensure
    {
        public static T NotNull<T>(this T value)
        {
            if (value != null)
                return value;
            throw new ArgumentNullException(nameof(value));
        }
    }
}
