/*
 * Adds an undo stack on top of a private PropertySnapshotManager and forwards every observer
 * callback to it, so that manager tracks the same properties this object observes. CreateSnapshot
 * captures the current state and pushes it. Undo pops the newest snapshot and applies it. The
 * Revert overloads pop down to a chosen snapshot, by count or by reference, then apply it,
 * discarding it and everything newer.
 */
using System;
using System.Collections.Generic;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.ChangeManagers {
    public class PropertyUndoManager : IPropertyObserver {
        private readonly PropertySnapshotManager _SnapshotManager = new PropertySnapshotManager();
        private readonly Stack<PropertySnapshot> _UndoStack = new Stack<PropertySnapshot>();

        public PropertySnapshot CreateSnapshot() {
            PropertySnapshot snapshot = _SnapshotManager.CreateSnapshot();
            _UndoStack.Push(snapshot);
            return snapshot;
        }

        public bool CanUndo { get {
            return _UndoStack.Count > 0;
        } }

        /// <summary>
        /// Stack.Pop throws InvalidOperationException on an empty stack, so callers check CanUndo
        /// first.
        /// </summary>
        public void Undo() {
            PropertySnapshot snapshot = _UndoStack.Pop();
            _SnapshotManager.ApplySnapshot(snapshot);
        }

        /// <summary>
        /// With a stack of A, B, C (C on top), Revert(2) pops C and then B, applies B, and leaves
        /// A. If steps exceeds the depth, Pop throws once the stack is empty, after the earlier
        /// pops have already removed their entries.
        /// </summary>
        public void Revert(int steps) {
            if (steps < 1) {
                throw new ArgumentOutOfRangeException("steps", "steps must be 1 or higher");
            }
            PropertySnapshot snapshot = null;
            for (int i = 0; i < steps; i++) {
                snapshot = _UndoStack.Pop();
            }
            Ensure.NotNull(snapshot);
            _SnapshotManager.ApplySnapshot(snapshot);
        }

        /// <summary>
        /// Compares by reference. With a stack of A, B, C, Revert(B) pops C and then B and applies
        /// B. A snapshot not on the stack empties it, after which Pop throws
        /// InvalidOperationException.
        /// </summary>
        public void Revert(PropertySnapshot snapshot) {
            if (snapshot == null) {
                throw new ArgumentNullException("snapshot");
            }
            while (_UndoStack.Pop() != snapshot) {
                // pop until snapshot found
            }
            _SnapshotManager.ApplySnapshot(snapshot);
        }

        #region IPropertyObserver
        /// <summary>
        /// Each explicit implementation casts to the interface because the snapshot manager
        /// implements most of these callbacks explicitly.
        /// </summary>
        void IPropertyWriteObserver.OnChanged(IProperty property) { ((IPropertyWriteObserver)_SnapshotManager).OnChanged(property); }
        void IPropertyWriteObserver.OnChanging(IProperty property) { ((IPropertyWriteObserver)_SnapshotManager).OnChanging(property); }
        void IPropertyObserver.OnCreating(IProperty property) { ((IPropertyObserver)_SnapshotManager).OnCreating(property); }
        void IPropertyObserver.OnDisposed(IProperty property) { ((IPropertyObserver)_SnapshotManager).OnDisposed(property); }
        void IPropertyErrorObserver.OnError(IProperty property, Exception exception) { ((IPropertyErrorObserver)_SnapshotManager).OnError(property, exception); }
        void IPropertyObserver.OnExposed(IProperty property, string name) { ((IPropertyObserver)_SnapshotManager).OnExposed(property, name); }
        void IPropertyReadObserver.OnRead(IProperty property) { ((IPropertyReadObserver)_SnapshotManager).OnRead(property); }
        void IPropertyPendingObserver.OnPending(IProperty property) { ((IPropertyPendingObserver)_SnapshotManager).OnPending(property); }
        void IPropertyPendingObserver.OnCompleted(IProperty property) { ((IPropertyPendingObserver)_SnapshotManager).OnCompleted(property); }
        void IPropertyRecomputingObserver.OnRecomputing(IProperty property) { ((IPropertyRecomputingObserver)_SnapshotManager).OnRecomputing(property); }
        void IPropertyRecomputingObserver.OnRecomputed(IProperty property) { ((IPropertyRecomputingObserver)_SnapshotManager).OnRecomputed(property); }
        #endregion
    }
}
