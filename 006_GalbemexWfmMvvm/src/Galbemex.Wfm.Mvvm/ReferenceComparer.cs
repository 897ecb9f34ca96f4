/*
 * Compares instances by identity only and hashes with the runtime's identity hash, so any
 * overridden Equals or GetHashCode is ignored.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Galbemex.Wfm.Mvvm {
    public sealed class ReferenceComparer<T> : IEqualityComparer<T> where T : class {
        public bool Equals(T x, T y) {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(T obj) {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
