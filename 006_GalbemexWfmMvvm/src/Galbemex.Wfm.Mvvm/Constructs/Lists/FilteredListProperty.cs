/*
 * Shows the items of a source list property that pass a filter delegate, in source order. It stays
 * current by handling the source's add, remove, replace, change and reset events. An IndexMapping
 * records which source positions are present and turns each one into a position in this list, so
 * each single-item event becomes at most one insert, set or removal here. The mapping's keys are
 * shifted on every add to and removal from the source. Moves in the source are not supported and
 * throw.
 */
using System;
using System.Collections.Generic;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Lists
{
    public sealed class FilteredListProperty<TSource> : SourcedListProperty<TSource, TSource>
    {
        readonly Func<TSource, bool> _FilterDelegate;
        readonly IndexMapping<TSource> _IndexMapping = new IndexMapping<TSource>();

        public FilteredListProperty(IPropertyEventBus propertyEventBus, IListProperty<TSource> sourceList, Func<TSource, bool> filterDelegate)
            : base(propertyEventBus, sourceList)
        {
            if (filterDelegate == null)
            {
                throw new ArgumentNullException(nameof(filterDelegate));
            }

            _FilterDelegate = filterDelegate;
            // The initial contents are built by the same path that handles a source reset.
            InternalResetItems(sourceList);
        }

        protected override void InternalItemReplaced(int newIndex, TSource changedItem, TSource changedToItem)
        {
            var changedToPasses = IsMatch(changedToItem);
            int mappedIndex;
            // Assigned means the old item at this source index was in the filtered list.
            if (_IndexMapping.IsAssigned(newIndex))
            {
                // The mapping checks that changedItem is the instance it stored and throws
                // otherwise.
                mappedIndex = _IndexMapping.UnassignIndex(newIndex, changedItem);

                if (changedToPasses)
                {
                    // Reassigning the same source index gives back the same position, so the item
                    // is set in place rather than moved.
                    mappedIndex = _IndexMapping.AssignIndex(newIndex, changedToItem);
                    this[mappedIndex] = changedToItem;
                }
                else
                {
                    RemoveAt(mappedIndex);
                }
            }
            else
            {
                // item at source[i] was not in filtered version
                if (!changedToPasses)
                {
                    return;
                }

                // Insert new item
                var destinationIndex = _IndexMapping.AssignIndex(newIndex, changedToItem);
                Insert(destinationIndex, changedToItem);
            }
        }

        protected override void InternalItemChanged(int newIndex, TSource changedItem)
        {
            var passesFilter = IsMatch(changedItem);
            var isMembersOfFilter = _IndexMapping.IsAssigned(newIndex);

            // If the item stays in or stays out nothing is written, since it is the same instance
            // the filtered list already holds.
            if (passesFilter && !isMembersOfFilter)
            {
                var destinationIndex = _IndexMapping.AssignIndex(newIndex, changedItem);
                Insert(destinationIndex, changedItem);
            }
            else if (!passesFilter && isMembersOfFilter)
            {
                var destinationIndex = _IndexMapping.UnassignIndex(newIndex, changedItem);
                RemoveAt(destinationIndex);
            }
        }

        protected override void InternalMoveItem(int oldIndex, int newIndex, TSource movedItem)
        {
            throw new NotSupportedException();
        }

        protected override void InternalRemoveItem(int newIndex, TSource removedItem)
        {
            if (!_IndexMapping.IsAssigned(newIndex))
            {
                _IndexMapping.MoveDown(newIndex);
                return;
            }

            // Unassign must come before MoveDown: shifting while the removed key is still present
            // would move it onto the key below and fail as a duplicate.
            var removingFilteredIndex = _IndexMapping.UnassignIndex(newIndex, removedItem);

            _IndexMapping.MoveDown(newIndex);

            RemoveAt(removingFilteredIndex);
        }

        protected override void InternalAddItem(int newIndex, TSource newItem)
        {
            // Shift first so the new source index is free: for keys {1,4}, an add at 2 gives {1,5}
            // before 2 is assigned.
            _IndexMapping.MoveUp(newIndex);

            if (!IsMatch(newItem))
            {
                return;
            }

            var destinationIndex = _IndexMapping.AssignIndex(newIndex, newItem);
            Insert(destinationIndex, newItem);
        }

        protected override void InternalResetItems(IEnumerable<TSource> listSource)
        {
            try
            {
                OnChanging();
                // BindingList notifications are suspended during the rebuild and replaced by one
                // ResetBindings afterwards.
                InternalList.RaiseListChangedEvents = false;
                Clear();
                _IndexMapping.ClearIndexes();
                // Starts at -1 because it is incremented before use; items arrive in ascending
                // order, so each AssignIndex returns the current end of this list.
                var sourceIndex = -1;
                foreach (var item in listSource)
                {
                    sourceIndex++;
                    if (IsMatch(item))
                    {
                        var destinationIndex = _IndexMapping.AssignIndex(sourceIndex, item);
                        Insert(destinationIndex, item);
                    }
                }
            }
            finally
            {
                InternalList.RaiseListChangedEvents = true;
                InternalList.ResetBindings();
                OnChanged();
            }
        }

        bool IsMatch(TSource item)
        {
            return _FilterDelegate(item);
        }
    }
}
