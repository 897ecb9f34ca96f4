/*
 * Remembers the managed thread id of the thread that called CurrentThread and checks later calls
 * against it. A default-constructed value is marked uninitialized and throws when queried.
 */
using System;
using System.Linq;

namespace Galbemex.Wfm.Mvvm
{
    internal struct ThreadAffinity
    {
        private readonly int _OwnerThreadId;
        private readonly bool _Initialized;

        private ThreadAffinity(int ownerThreadId)
        {
            _OwnerThreadId = ownerThreadId;
            _Initialized = true;
        }

        public static ThreadAffinity CurrentThread()
        {
            return new ThreadAffinity(System.Threading.Thread.CurrentThread.ManagedThreadId);
        }

        /// <summary>
        /// Throws InvalidOperationException when called from another thread. overrideMessage, when
        /// given, replaces the message that names both thread ids.
        /// </summary>
        public void Check(string overrideMessage = null)
        {
            if (!IsOnOwnerThread)
                throw new InvalidOperationException(overrideMessage ?? string.Format("Call to class with affinity to thread {0} detected from thread {1}.", _OwnerThreadId, System.Threading.Thread.CurrentThread.ManagedThreadId));
        }

        public bool IsOnOwnerThread
        {
            get
            {
                // default(ThreadAffinity) leaves _Initialized false; without this check its owner
                // id of 0 would be compared as if it were real.
                if (_Initialized == false)
                    throw new InvalidOperationException("ThreadAffinity must be retrieved through ThreadAffinity.CurrentThread");

                return System.Threading.Thread.CurrentThread.ManagedThreadId == _OwnerThreadId;
            }
        }
    }
}
