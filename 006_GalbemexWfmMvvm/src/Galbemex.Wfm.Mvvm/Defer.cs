using System.Linq;

using Galbemex.Wfm.Mvvm.Throttling;

namespace Galbemex.Wfm.Mvvm
{
    /// <summary>
    /// Use to specify deffered execution
    /// </summary>
    public struct Defer
    {
        private readonly int _Milliseconds;

        public int Milliseconds 
        {
            get { return _Milliseconds; } 
        }

        private Defer(int milliseconds)
        {
            _Milliseconds = milliseconds;
        }

        /// <summary>
        /// Creates Defer instance from milliseconds
        /// </summary>
        /// <param name="milliseconds"></param>
        /// <returns></returns>
        public static Defer FromMilliseconds(int milliseconds)
        {
            return new Defer(milliseconds);
        }

        /// <summary>
        /// Creates Defer instance from seconds
        /// </summary>
        /// <param name="seconds"></param>
        /// <returns></returns>
        public static Defer FromSeconds(double seconds)
        {
            return FromMilliseconds((int)(seconds * 1000));
        }

        internal IDelayer CreateDelayer()
        {
            if (_Milliseconds == int.MaxValue)
                return new InfiniteDelayer();

            return new DeferDelayer(_Milliseconds);
        }

        public static Defer AsSoonAsPossible = FromMilliseconds(0);
        public static Defer UntilRead = FromMilliseconds(int.MaxValue);
    }
}
