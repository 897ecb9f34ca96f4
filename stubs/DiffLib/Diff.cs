// Stand-in for the DiffLib package (not served here): only what 006 DiffExtensions calls.
// Sections come from a longest common subsequence of the two collections.
using System;
using System.Collections.Generic;

namespace DiffLib
{
    public static class Diff
    {
        public static IEnumerable<DiffSection> CalculateSections<T>(IList<T> collection1, IList<T> collection2, IEqualityComparer<T>? comparer = null)
        {
            if (collection1 == null) throw new ArgumentNullException(nameof(collection1));
            if (collection2 == null) throw new ArgumentNullException(nameof(collection2));
            comparer ??= EqualityComparer<T>.Default;

            int n1 = collection1.Count, n2 = collection2.Count;
            var lcs = new int[n1 + 1, n2 + 1];
            for (var i = n1 - 1; i >= 0; i--)
                for (var j = n2 - 1; j >= 0; j--)
                    lcs[i, j] = comparer.Equals(collection1[i], collection2[j])
                        ? lcs[i + 1, j + 1] + 1
                        : Math.Max(lcs[i + 1, j], lcs[i, j + 1]);

            var sections = new List<DiffSection>();
            int x = 0, y = 0, matched = 0, deleted = 0, inserted = 0;
            void Flush(bool matching)
            {
                if (matching && (deleted > 0 || inserted > 0)) { sections.Add(new DiffSection(false, deleted, inserted)); deleted = inserted = 0; }
                if (!matching && matched > 0) { sections.Add(new DiffSection(true, matched, matched)); matched = 0; }
            }

            while (x < n1 || y < n2)
            {
                if (x < n1 && y < n2 && comparer.Equals(collection1[x], collection2[y]))
                {
                    Flush(true); matched++; x++; y++;
                }
                else if (y >= n2 || (x < n1 && lcs[x + 1, y] >= lcs[x, y + 1]))
                {
                    Flush(false); deleted++; x++;
                }
                else
                {
                    Flush(false); inserted++; y++;
                }
            }
            Flush(true);
            Flush(false);
            return sections;
        }

        public static IEnumerable<DiffElement<T>> AlignElements<T>(IList<T> collection1, IList<T> collection2, IEnumerable<DiffSection> diffSections, IDiffElementAligner<T> aligner)
        {
            // Only the aligner is checked here, while DiffLib also rejects null collections and a
            // null section list; because this method yields, even this check runs only once the
            // result is first enumerated, not when the method is called.
            if (aligner == null) throw new ArgumentNullException(nameof(aligner));
            int start1 = 0, start2 = 0;
            foreach (var section in diffSections)
            {
                if (section.IsMatch)
                {
                    for (var i = 0; i < section.LengthInCollection1; i++)
                        yield return new DiffElement<T>(new Option<T>(collection1[start1 + i]), new Option<T>(collection2[start2 + i]), DiffOperation.Match);
                }
                else
                {
                    foreach (var element in aligner.Align(collection1, start1, section.LengthInCollection1, collection2, start2, section.LengthInCollection2))
                        yield return element;
                }
                start1 += section.LengthInCollection1;
                start2 += section.LengthInCollection2;
            }
        }
    }
}
