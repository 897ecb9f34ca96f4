/*
 * Keeps a bound list in step with a source property whose value is a list of computed results.
 * Each result carries a value and a flag saying whether this list must dispose it. Source write
 * and pending notifications only mark the list stale or start a recomputation. UpdateFromComputed
 * reads the source, diffs it against the current items, and applies the removals, replacements and
 * inserts inside one change bracket. A parallel list of ownership flags follows every edit, so
 * owned items are disposed when they are removed, replaced or cleared, or when this list is
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.Mvvm.Delegates;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.Interfaces.Implementation;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Constructs.Lists
{
    public class ComputedListProperty<T> : ListProperty<T>, IPropertyWriteObserver, IDelayedProperty, IDependentProperty, IPropertyPendingObserver
    {
        readonly IReadableProperty<ComputedListResult<T>> _SourceProperty;
        readonly IEqualityComparer<T> _EqualityComparer;
        /// <summary>
        /// Set when the source has or may have changed but has not been reread since; a later read
        /// or completed notification then recomputes.
        /// </summary>
        bool _IsChanging;
        readonly IDisposable _WriteSubscription;
        readonly IDisposable _PendingSubscription;
        /// <summary>
        /// True between the source's pending and completed notifications, so repeated pending
        /// notifications are forwarded only once.
        /// </summary>
        bool _SourceIsPending;
        /// <summary>
        /// Re-entry guard for UpdateFromComputed, also used to swallow the completed notification
        /// the source raises while it is being read.
        /// </summary>
        bool _IsRecomputing;
        /// <summary>
        /// One flag per list element at the same index, telling whether this list disposes that
        /// element; every insert, remove and clear of the list must be mirrored here, or
        /// DisposeAllOwned and GetDisposableElement read the wrong flags.
        /// </summary>
        readonly List<bool> _OwnedElements = new List<bool>();

        public ComputedListProperty(IPropertyEventBus propertyEventBus,
            IReadableProperty<ComputedListResult<T>> sourceProperty, IEqualityComparer<T> equalityComparer = null)
            : base(propertyEventBus)
        {
            if (sourceProperty == null)
            {
                throw new ArgumentNullException(nameof(sourceProperty));
            }

            _SourceProperty = sourceProperty;
            _EqualityComparer = equalityComparer ?? EqualityComparer<T>.Default;

            // A delayed source is not read yet: the list starts empty and marked stale, so the
            // first read computes it.
            if (sourceProperty is IDelayedProperty)
            {
                _IsChanging = true;
            }
            else
            {
                UpdateFromComputed();
            }

            // Subscriptions are made after the initial computation, so that computation raises no
            // notification back into this object.
            _WriteSubscription = propertyEventBus.SubscribeToWrites(this, _SourceProperty);
            _PendingSubscription = propertyEventBus.SubscribeToPending(this, _SourceProperty);
        }

        public bool DependsOn(IProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            // Only the single source property counts as a dependency, matched by reference rather
            // than equality.
            return ReferenceEquals(property, _SourceProperty);
        }

        public IEnumerable<IProperty> GetDependencies()
        {
            yield return _SourceProperty;
        }

        protected override void OnRead()
        {
            base.OnRead();

            // While the source is pending the contents may be outdated, so this read forces a
            // recompute from the source's value.
            if (_SourceIsPending)
            {
                _IsChanging = true;
            }

            // No recompute while disposing, so owned elements are not recreated during teardown.
            if (_IsChanging && DisposeState != DisposeState.Disposing)
            {
                UpdateFromComputed();
            }
        }

        void IPropertyPendingObserver.OnPending(IProperty property)
        {
            if (_SourceIsPending)
            {
                return;
            }

            _SourceIsPending = true;
            OnPending();
        }

        void IPropertyWriteObserver.OnChanging(IProperty property)
        {
            // Don't recompute yet, as no one is listening to this._SourceComputedProperty.Value
            _IsChanging = true;
        }

        void IPropertyWriteObserver.OnChanged(IProperty property)
        {
            // Throws once fully disposed; a notification that arrives during disposal is ignored
            // instead.
            AssertNotDisposed();

            if (DisposeState == DisposeState.Disposing)
            {
                return;
            }

            UpdateFromComputed();
        }

        void IPropertyPendingObserver.OnCompleted(IProperty property)
        {
            _SourceIsPending = false;

            // This if-block prevents an empty completing pulse when this handler is called as a result of completing from UpdateFromComputed.
            if (_IsRecomputing)
            {
                return;
            }

            // We are not recomputing and pending is done, so it is time to possibly update from source property
            if (_IsChanging)
            {
                UpdateFromComputed();
            }
        }

        void UpdateFromComputed()
        {
            // A nested call is dropped, and because this return is outside the try it raises no
            // extra completed pulse.
            if (_IsRecomputing)
            {
                return;
            }

            // Cleared before the source is read, so a change reported during the read sets it
            // again and the next read recomputes.
            _IsChanging = false;
            _IsRecomputing = true;

            try
            {
                var newComputed = _SourceProperty.Value;

                // delete all elements and clear if no new values
                if (newComputed == null || newComputed.Values.Count == 0)
                {
                    // Clears only when there is something to clear, and disposes owned elements
                    // first.
                    if (InternalList.Any())
                    {
                        ClearAndDispose();
                    }

                    return;
                }



                UpdateThisListFromComputedCollection(newComputed.Values);
            }
            finally
            {
                _IsRecomputing = false;
                // Runs even when reading the source throws, so observers of this list's pending
                // state still get a completed pulse.
                OnCompleted();
            }
        }

        void ClearAndDispose()
        {
            // Owned elements must be disposed before Clear, because DisposeAllOwned reaches them
            // through the indexer and their flags.
            DisposeAllOwned();
            Clear();
            _OwnedElements.Clear();
        }

        void DisposeAllOwned()
        {
            for (var index = 0; index < Count; index++)
            {
                // Relies on _OwnedElements having exactly Count entries.
                if (_OwnedElements[index] && this[index] is IDisposable disposable)
                {
                    disposable.Dispose();
                }
            }
        }


        void UpdateThisListFromComputedCollection(List<ComputedResult<T>> possiblyOwnedValues)
        {
            if (possiblyOwnedValues == null)
            {
                throw new ArgumentNullException(nameof(possiblyOwnedValues));
            }

            // Collected disposables are disposed only after EndChange, so listeners see the final
            // list before any removed item is disposed.
            List<IDisposable> disposables = null;
            void addDisposable(IDisposable disposable)
            {
                if (disposable == null)
                {
                    return;
                }

                if (disposables == null)
                {
                    disposables = new List<IDisposable>();
                }
                disposables.Add(disposable);
            }


            var owningIndex = 0;
            // BeginChange opens only at the first real write, so a diff made only of matches
            // raises no change bracket.
            var passedWriteBarrier = false;
            // The diff compares current elements with the new values using the configured
            // comparer, so equal but distinct instances count as matches.
            var diff = InternalList.CalculateChanges(possiblyOwnedValues.Select(pov => pov.Value).ToList(), _EqualityComparer);
            foreach (var diffElement in diff)
            {
                switch (diffElement.Operation)
                {
                    case DiffLib.DiffOperation.Match:
                        {
                            var computed = possiblyOwnedValues[diffElement.Index];
                            // An equal but different instance from the source is not stored; if it
                            // is owned it would otherwise never be disposed, so it is queued and
                            // the existing element keeps its own flag.
                            if (!ReferenceEquals(computed.Value, InternalList[owningIndex]) && computed.IsDisposableOwnedByComputed)
                            {
                                addDisposable(computed.Value as IDisposable);
                            }
                            break;
                        }

                    case DiffLib.DiffOperation.Insert:
                        // Inserted values are not in the current list yet, so this decrement and
                        // the increment below keep owningIndex on the same current element.
                        owningIndex--;
                        break;

                    case DiffLib.DiffOperation.Modify:
                        if (!passedWriteBarrier)
                        {
                            BeginChange();
                            passedWriteBarrier = true;
                        }

                        // The old element is queued for disposal only if owned, then overwritten
                        // in place together with its ownership flag.
                        addDisposable(GetDisposableElement(owningIndex));
                        this[owningIndex] = possiblyOwnedValues[diffElement.Index].Value;
                        _OwnedElements[owningIndex] = possiblyOwnedValues[diffElement.Index].IsDisposableOwnedByComputed;
                        break;

                    case DiffLib.DiffOperation.Delete:
                    case DiffLib.DiffOperation.Replace:
                        if (!passedWriteBarrier)
                        {
                            BeginChange();
                            passedWriteBarrier = true;
                        }

                        addDisposable(GetDisposableElement(owningIndex));
                        RemoveAt(owningIndex);
                        _OwnedElements.RemoveAt(owningIndex);
                        // After RemoveAt the next element slides into owningIndex, so the
                        // decrement cancels the increment below: deleting at 1 from [A,B,C] leaves
                        // C at 1 and owningIndex stays 1.
                        owningIndex--;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
                owningIndex++;
            }

            // Insert afterwards to avoid deleting inserted elements
            owningIndex = 0;
            // In this pass owningIndex counts entries of the new sequence: deletes are skipped by
            // the decrement, and it indexes possiblyOwnedValues for each insert.
            foreach (var diffElement in diff)
            {
                switch (diffElement.Operation)
                {
                    case DiffLib.DiffOperation.Match:
                        break;

                    case DiffLib.DiffOperation.Modify:
                        break;

                    case DiffLib.DiffOperation.Delete:
                        owningIndex--;
                        break;

                    case DiffLib.DiffOperation.Insert:
                    case DiffLib.DiffOperation.Replace:
                        if (!passedWriteBarrier)
                        {
                            BeginChange();
                            passedWriteBarrier = true;
                        }

                        // Replace entries were removed in the first pass and are inserted here,
                        // once every removal has been done.
                        Insert(diffElement.Index, possiblyOwnedValues[owningIndex].Value);
                        _OwnedElements.Insert(diffElement.Index, possiblyOwnedValues[owningIndex].IsDisposableOwnedByComputed);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
                owningIndex++;
            }


            if (passedWriteBarrier)
            {
                EndChange();
            }

            disposables?.DisposeAll();
        }

        IDisposable GetDisposableElement(int index)
        {
            // Unowned elements yield null, so they are never queued for disposal.
            if (_OwnedElements[index] == false)
            {
                return null;
            }

            return this[index] as IDisposable;
        }

        #region Delayed

        /// <summary>
        /// Completing this list means completing its source; a source that is not delayed is left
        /// alone.
        /// </summary>
        void IDelayedProperty.CompleteNow()
        {
            (_SourceProperty as IDelayedProperty)?.CompleteNow();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Nothing beyond the base class is done on the finalizer path.
            if (!disposing)
            {
                return;
            }

            // Stops source notifications, then disposes the owned elements; they are not removed
            // from the list.
            _PendingSubscription.Dispose();
            _WriteSubscription.Dispose();

            DisposeAllOwned();
        }

    }
}
