/*
 * Records one PropertyEvent for each read, write, create, dispose, expose, error and pending
 * callback, with a display name for the property. Names come from OnExposed registrations. A
 * property never exposed gets a generated "$n" name on its first event and keeps it. Recompute
 * callbacks are not recorded, and the exception passed to OnError is dropped. Clear empties only
 * the event list; names and the counter survive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.Debugging {
    public class PropertyEventBusDebugger : IPropertyObserver {
        /// <summary>
        /// Builds a new list on every access from each event's ToString.
        /// </summary>
        public List<string> Events { get {
            return _Events.Select(p => p.ToString()).ToList();
        } }

        public IEnumerable<PropertyEvent> PropertyEvents { get { return _Events; } }

        public void Clear() {
            _Events.Clear();
        }

        void IPropertyReadObserver.OnRead(IProperty property) {
            AddEvent(PropertyEventType.Read, property);
        }

        private void AddEvent(PropertyEventType eventType, IProperty property) {
            if (property == null) {
                throw new ArgumentNullException("property");
            }
            string propertyName = GetPropertyName(property);
            PropertyEvent propertyEvent = new PropertyEvent(property, eventType, propertyName);
            _Events.Add(propertyEvent);
        }

        /// <summary>
        /// The first unnamed property seen becomes "$0" and the next "$1". Once a property is
        /// exposed, its registered name wins over any "$" name it already had.
        /// </summary>
        private string GetPropertyName(IProperty property) {
            if (property == null) {
                throw new ArgumentNullException("property");
            }
            HashSet<string> names;
            if (!_PropertyNames.TryGetValue(property, out names) || names == null || !names.Any()) {
                string resolvedName;
                if (_ResolvedPropertyNames.TryGetValue(property, out resolvedName)) {
                    // previously assigned artificial name.
                    return resolvedName;
                }
                // no name: assign a numbered name
                resolvedName = String.Format("${0}", _UnnamedPropertyCount++);
                _ResolvedPropertyNames[property] = resolvedName;
                return resolvedName;
            }
            // Takes the last element in the HashSet's enumeration order when several names were
            // registered.
            return names.Last();
        }

        void IPropertyObserver.OnCreating(IProperty property) {
            AddEvent(PropertyEventType.Creating, property);
        }

        void IPropertyObserver.OnDisposed(IProperty property) {
            AddEvent(PropertyEventType.Disposed, property);
        }

        void IPropertyErrorObserver.OnError(IProperty property, Exception exception) {
            AddEvent(PropertyEventType.Error, property);
        }

        void IPropertyWriteObserver.OnChanging(IProperty property) {
            AddEvent(PropertyEventType.Changing, property);
        }

        void IPropertyWriteObserver.OnChanged(IProperty property) {
            AddEvent(PropertyEventType.Changed, property);
        }

        void IPropertyObserver.OnExposed(IProperty property, string name) {
            // The name is registered first so the Expose event itself already carries the new
            // name.
            RegisterName(property, name);
            AddEvent(PropertyEventType.Expose, property);
        }

        /// <summary>
        /// Repeating the same name for a property is absorbed by the HashSet.
        /// </summary>
        private void RegisterName(IProperty property, string name) {
            HashSet<string> names;
            if (!_PropertyNames.TryGetValue(property, out names)) {
                names = new HashSet<string>();
                _PropertyNames[property] = names;
            }
            names.Add(name);
        }

        void IPropertyPendingObserver.OnPending(IProperty property) {
            AddEvent(PropertyEventType.Pending, property);
        }

        void IPropertyPendingObserver.OnCompleted(IProperty property) {
            AddEvent(PropertyEventType.Completed, property);
        }

        public void OnRecomputing(IProperty property) { }
        public void OnRecomputed(IProperty property) { }

        /// <summary>
        /// Remembers generated "$n" names, so a property without a registered name is not given a
        /// second number.
        /// </summary>
        private readonly Dictionary<IProperty, string> _ResolvedPropertyNames = new Dictionary<IProperty, string>();
        private readonly List<PropertyEvent> _Events = new List<PropertyEvent>();
        private readonly Dictionary<IProperty, HashSet<string>> _PropertyNames = new Dictionary<IProperty, HashSet<string>>();
        /// <summary>
        /// Incremented only when a new "$n" name is assigned, so numbers are never reused, even
        /// after Clear.
        /// </summary>
        private int _UnnamedPropertyCount = 0;
    }
}
