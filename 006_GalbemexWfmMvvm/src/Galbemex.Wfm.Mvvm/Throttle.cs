using System.Diagnostics.CodeAnalysis;

using Galbemex.Wfm.Mvvm.Throttling;

namespace Galbemex.Wfm.Mvvm
{
    /// <summary>
    /// Used to specify throttle behavior or BasePresenterBase.Set(...)
    /// </summary>
    [ExcludeFromCodeCoverage]
    public struct Throttle
    {
        private readonly int _Milliseconds;

        public int Milliseconds 
        {
            get { return _Milliseconds; } 
        }

        private Throttle(int milliseconds)
        {
            _Milliseconds = milliseconds;
        }

        /// <summary>
        /// Creates Throttle instance from milliseconds
        /// </summary>
        /// <param name="milliseconds"></param>
        /// <returns></returns>
        public static Throttle FromMilliseconds(int milliseconds)
        {
            return new Throttle(milliseconds);
        }

        /// <summary>
        /// Creates Throttle instance from seconds
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        public static Throttle FromSeconds(double seconds)
        {
            return FromMilliseconds((int)(seconds * 1000));
        }

        internal IDelayer CreateDelayer()
        {
            return new ThrottleDelayer(_Milliseconds);
        }
    }
}
