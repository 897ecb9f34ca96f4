/*
 * Collects every property announced through OnCreating and drops it again on OnDisposed; all other
 * observer callbacks are ignored. CreateSnapshot walks that set, skips IComputed properties, and
 * turns each writable property's current value into a closure that writes it back. Scalar values
 * come from PeekValue and list contents from GetItems. ApplySnapshot replays the closures in the
 * order they were captured. A property only appears in snapshots if this manager observed its
 * creation, so it must be attached before properties are created.
 */
using System;
using System.Collections.Generic;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.InternalHelpers;
using Galbemex.Wfm.Mvvm.Interfaces.Implementation;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.ChangeManagers {
    /// <summary>
    /// An opaque token; ApplyActions is internal, so outside code can only hand the snapshot back
    /// to a manager.
    /// </summary>
    public class PropertySnapshot {
        private readonly List<Action> _ApplyActions;

        internal PropertySnapshot(List<Action> applyActions) {
            if (applyActions == null) {
                throw new ArgumentNullException("applyActions");
            }
            _ApplyActions = applyActions;
        }

        internal List<Action> ApplyActions { get {
            return _ApplyActions;
        } }
    }

    public class PropertySnapshotManager : IPropertyObserver {
        /// <summary>
        /// Compared with ReferenceComparer&lt;IProperty&gt;. A repeated OnCreating for an entry
        /// already present leaves the set unchanged.
        /// </summary>
        private readonly HashSet<IProperty> _Properties = new HashSet<IProperty>(new ReferenceComparer<IProperty>());

        void IPropertyPendingObserver.OnPending(IProperty property) { }
        void IPropertyPendingObserver.OnCompleted(IProperty property) { }
        void IPropertyReadObserver.OnRead(IProperty property) { }
        void IPropertyWriteObserver.OnChanging(IProperty property) { }
        void IPropertyWriteObserver.OnChanged(IProperty property) { }

        void IPropertyErrorObserver.OnError(IProperty property, Exception exception) { }
        public void OnRecomputing(IProperty property) { }
        public void OnRecomputed(IProperty property) { }

        void IPropertyObserver.OnCreating(IProperty property) {
            if (property == null) {
                throw new ArgumentNullException("property");
            }
            _Properties.Add(property);
        }

        void IPropertyObserver.OnDisposed(IProperty property) {
            if (property == null) {
                throw new ArgumentNullException("property");
            }
            _Properties.Remove(property);
        }

        void IPropertyObserver.OnExposed(IProperty property, string name) { }

        /// <summary>
        /// The apply order follows HashSet enumeration, which is not a documented order. A property
        /// implementing both the scalar and list interfaces yields two actions, scalar first. An
        /// empty set gives a snapshot with no actions, which applies as a no-op.
        /// </summary>
        public PropertySnapshot CreateSnapshot() {
            List<Action> applyActions = new List<Action>();
            foreach (IProperty property in _Properties) {
                if (property is IComputed) {
                    // skip computed properties: their value is computed by the ViewModel/Calculations
                    continue;
                }
                CollectScalarPropertyValue(property, applyActions);
                CollectListPropertyValue(property, applyActions);
            }
            return new PropertySnapshot(applyActions);
        }

        /// <summary>
        /// Both IReadableList and IWritableList are required; a list that can only be read is left
        /// out of the snapshot.
        /// </summary>
        private void CollectListPropertyValue(IProperty property, List<Action> applyActions) {
            IReadableList readableList = property as IReadableList;
            if (readableList == null) {
                return;
            }
            IWritableList writableList = property as IWritableList;
            if (writableList == null) {
                return;
            }
            object[] items = readableList.GetItems();
            Action actionApplyValue = CreateListApply(writableList, items);
            applyActions.Add(actionApplyValue);
        }

        private Action CreateListApply(IWritableList writableList, object[] items) {
            return () => writableList.SetItems(items);
        }

        private static void CollectScalarPropertyValue(IProperty property, List<Action> applyActions) {
            IReadableProperty readableProperty = property as IReadableProperty;
            if (readableProperty == null) {
                return;
            }
            IWritableProperty writableProperty = property as IWritableProperty;
            if (writableProperty == null) {
                return;
            }
            // The closure keeps this object reference. If the value is a mutable reference object
            // that changes after capture, restoring writes the same changed object back.
            object value = readableProperty.PeekValue;
            Action actionApplyValue = CreateScalarApply(writableProperty, value);
            applyActions.Add(actionApplyValue);
        }

        private static Action CreateScalarApply(IWritableProperty writableProperty, object value) {
            return () => writableProperty.Value = value;
        }

        /// <summary>
        /// Actions are not consumed, so the same snapshot can be applied any number of times.
        /// </summary>
        public void ApplySnapshot(PropertySnapshot snapshot) {
            if (snapshot == null) {
                throw new ArgumentNullException("snapshot");
            }
            foreach (Action applyAction in snapshot.ApplyActions) {
                applyAction();
            }
        }
    }
}
