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
}
