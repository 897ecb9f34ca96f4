// Stand-in for the DiffLib package (not served here): only what 006 DiffExtensions calls.
using System.Collections.Generic;

namespace DiffLib
{
    /// <summary>Turns one differing section into elements.</summary>
    public interface IDiffElementAligner<T>
    {
        IEnumerable<DiffElement<T>> Align(IList<T> collection1, int start1, int length1, IList<T> collection2, int start2, int length2);
    }
}
