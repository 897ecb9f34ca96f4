/*
 * Maps the source positions of filtered items to their positions in the filtered list. A
 * SortedList keyed by source index holds those items, so a key's rank in sorted order is its
 * filtered position; for keys {1,4,6}, source index 4 maps to position 1. Callers shift keys when
 * the source gains or loses items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galbemex.Wfm.Mvvm.Constructs.Lists
{
    class IndexMapping<TSource>
    {
        SortedList<int, TSource> _SourceIndexItem = new SortedList<int, TSource>();

        public void ClearIndexes()
        {
            _SourceIndexItem.Clear();
        }

        public int AssignIndex(int sourceIndex, TSource item)
        {
            // SortedList.Add throws on a key that is already assigned.
            _SourceIndexItem.Add(sourceIndex, item);
            return _SourceIndexItem.IndexOfKey(sourceIndex);
        }

        public bool IsAssigned(int sourceIndex)
        {
            return _SourceIndexItem.ContainsKey(sourceIndex);
        }

        /// <param name="sourceIndex">sourceIndex index of the element that is removed (from the source)</param>
        public int UnassignIndex(int sourceIndex, TSource removedItem)
        {
            // Throws if the stored instance differs from the caller's; the indexer throws if the
            // key is absent.
            if (!ReferenceEquals(_SourceIndexItem[sourceIndex], removedItem))
            {
                throw new InvalidOperationException();
            }
            var index = _SourceIndexItem.IndexOfKey(sourceIndex);
            _SourceIndexItem.Remove(sourceIndex);
            return index;
        }

        public void MoveUp(int index)
        {
            MoveAllKeysFromIndex(index, 1);
        }

        public void MoveDown(int index)
        {
            MoveAllKeysFromIndex(index, -1);
        }

        public void MoveAllKeysFromIndex(int index, int indexDelta)
        {
            if (_SourceIndexItem.Count == 0)
            {
                return;
            }

            // Nothing to shift when every key is below index.
            if (_SourceIndexItem.Keys.Last() < index)
            {
                return;
            }

            // Keys at or above index move by indexDelta, so MoveUp(4) turns {1,4,6} into {1,5,7};
            // a MoveDown that lands a shifted key on an unshifted one, such as {3,4} at index 4,
            // makes ToDictionary throw.
            var newValues = _SourceIndexItem.Select(
                keyAndValue =>
                    new
                    {
                        key = keyAndValue.Key < index ? keyAndValue.Key : keyAndValue.Key + indexDelta,
                        value = keyAndValue.Value,
                    });

            var elementsWithMovedSourceIndex = new SortedList<int, TSource>(
                newValues.ToDictionary(newElement => newElement.key, newElement => newElement.value));

            // The whole list is rebuilt and swapped in, rather than re-keyed in place.
            _SourceIndexItem = elementsWithMovedSourceIndex;
        }
    }
}
