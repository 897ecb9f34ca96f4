/*
 * Turns the difference between two lists into an ordered list of index-based edits and replays
 * them. CalculateChanges uses DiffLib to find sections and align elements, and ToChanges converts
 * that alignment into DiffChange values whose indexes already account for every earlier edit.
 * ApplyChanges then runs each change's Apply in sequence, so the changes must be applied in the
 * order produced and to a list that matches the first collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DiffLib;

namespace Galbemex.Wfm.Mvvm
{
    internal static class DiffExtensions
    {
        /// <summary>
        /// One edit: the operation, the position it acts on in the list as edited so far, and the
        /// element to insert or store there (the old element for deletes).
        /// </summary>
        public struct DiffChange<T>
        {
            private readonly int _Index;
            private readonly T _Element;
            private readonly DiffOperation _Operation;

            public DiffChange(int index, T element, DiffOperation operation)
            {
                _Index = index;
                _Element = element;
                _Operation = operation; 
            }

            public int Index 
            {
                get { return _Index; } 
            }

            public T Element
            {
                get { return _Element; } 
            }

            public DiffOperation Operation
            {
                get { return _Operation; } 
            }

            public void Apply(IList<T> collection)
            {
                if (collection == null)
                    throw new ArgumentNullException("collection");

                switch (_Operation)
                {
                    case DiffOperation.Insert:
                        collection.Insert(_Index, _Element);
                        break;
                    case DiffOperation.Delete:
                        collection.RemoveAt(_Index);
                        break;
                    case DiffOperation.Replace:
                    case DiffOperation.Modify:
                        collection[_Index] = _Element;
                        break;
                    // Any operation value not handled by the cases above throws; Match is a no-op
                    // because the element is already in place.
                    default:
                        throw new ArgumentOutOfRangeException();
                    case DiffOperation.Match:
                        break;
                }
            }
        }

        public static List<DiffChange<T>> ToChanges<T>(IEnumerable<DiffElement<T>> alignedItems)
        {
            if (alignedItems == null)
                throw new ArgumentNullException("alignedItems");

            var changes = new List<DiffChange<T>>();
            // index tracks the position in the list being rewritten. It advances past every
            // element that remains afterwards and stays put on Delete, because RemoveAt shifts the
            // following elements down into the same slot.
            var index = 0;

            foreach (var element in alignedItems)
            {
                switch (element.Operation)
                {
                    case DiffOperation.Match:
                        changes.Add(new DiffChange<T>(index, element.ElementFromCollection2.Value, DiffOperation.Match));
                        index++;
                        break;

                    case DiffOperation.Insert:
                        changes.Add(new DiffChange<T>(index, element.ElementFromCollection2.Value, DiffOperation.Insert));
                        index++;
                        break;

                    // Example: going from [a,b,c] to [a,c] gives Match a at 0, Delete b at 1 and
                    // Match c at 1, and RemoveAt(1) on [a,b,c] leaves [a,c].
                    case DiffOperation.Delete:
                        changes.Add(new DiffChange<T>(index, element.ElementFromCollection1.Value, DiffOperation.Delete));
                        break;

                    case DiffOperation.Replace:
                    case DiffOperation.Modify:
                        changes.Add(new DiffChange<T>(index, element.ElementFromCollection2.Value, element.Operation));
                        index++;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return changes;
        }

        public static List<DiffChange<T>> CalculateChanges<T>(this IList<T> collection1, IList<T> collection2, IEqualityComparer<T> comparer = null, IDiffElementAligner<T> aligner = null)
        {
            var sections = Diff.CalculateSections(collection1, collection2, comparer);
            // When no aligner is supplied, BasicReplaceInsertDeleteDiffElementAligner is used.
            var alignedItems = Diff.AlignElements(collection1, collection2, sections, aligner ?? new BasicReplaceInsertDeleteDiffElementAligner<T>());
            return ToChanges(alignedItems);
        }

        public static void ApplyChanges<T>(this IList<T> collection, IEnumerable<DiffChange<T>> changes)
        {
            if (collection == null)
                throw new ArgumentNullException("collection");

            if (changes == null)
                throw new ArgumentNullException("changes");

            // The sequence is copied into a list before the first edit runs.
            foreach (var change in changes.ToList())
                change.Apply(collection);
        }
    }
}
