/*
 * A list of T that is also an IProperty and adds AddRange.
 */
using System.Collections.Generic;

namespace Galbemex.Wfm.Mvvm.Interfaces {
    public interface IListProperty<T> : IList<T>, IProperty {
        void AddRange(IEnumerable<T> items);
    }
}
