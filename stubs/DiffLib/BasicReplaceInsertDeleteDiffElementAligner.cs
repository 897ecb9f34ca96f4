// Stand-in for the DiffLib package (not served here): only what 006 DiffExtensions calls.
using System.Collections.Generic;

namespace DiffLib
{
    /// <summary>Pairs differing elements as replacements, the rest as deletions or insertions.</summary>
    public class BasicReplaceInsertDeleteDiffElementAligner<T> : IDiffElementAligner<T>
    {
        public IEnumerable<DiffElement<T>> Align(IList<T> collection1, int start1, int length1, IList<T> collection2, int start2, int length2)
        {
            var replaced = length1 < length2 ? length1 : length2;
            for (var i = 0; i < replaced; i++)
                yield return new DiffElement<T>(new Option<T>(collection1[start1 + i]), new Option<T>(collection2[start2 + i]), DiffOperation.Replace);
            for (var i = replaced; i < length1; i++)
                yield return new DiffElement<T>(new Option<T>(collection1[start1 + i]), default, DiffOperation.Delete);
            for (var i = replaced; i < length2; i++)
                yield return new DiffElement<T>(default, new Option<T>(collection2[start2 + i]), DiffOperation.Insert);
        }
    }
}
