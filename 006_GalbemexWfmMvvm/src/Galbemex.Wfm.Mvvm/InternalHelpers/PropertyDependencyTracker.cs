/*
 * Records which properties are read inside a scope and then watches exactly those for writes and
 * pending states. TrackReads starts collecting reads through a nested observer; disposing the
 * returned handle stops collecting and commits the collected set through SetProperties, which
 * replaces all earlier subscriptions. Write and pending notifications for those properties are
 * forwarded to the observers given to the constructor, while the tracker keeps which of them are
 * currently pending or changing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.Mvvm.Interfaces;
using Galbemex.Wfm.Mvvm.PropertyObservation;

namespace Galbemex.Wfm.Mvvm.InternalHelpers
{
    internal class PropertyDependencyTracker : DisposableMvvmBase, IPropertyWriteObserver, IPropertyPendingObserver
    {
        /// <summary>
        /// All three sets compare properties by reference, so two distinct but equal properties
        /// count separately.
        /// </summary>
        private readonly HashSet<IProperty> _Properties = new HashSet<IProperty>(new ReferenceComparer<IProperty>());
        private readonly HashSet<IProperty> _PendingProperties = new HashSet<IProperty>(new ReferenceComparer<IProperty>());
        private readonly HashSet<IProperty> _ChangingProperties = new HashSet<IProperty>(new ReferenceComparer<IProperty>());
        private readonly IPropertyEventBus _PropertyEventBus;
        private readonly IPropertyWriteObserver _WriteObserver;
        private readonly IPropertyPendingObserver _PendingObserver;
        private IDisposable _WriteSubscription;
        private IDisposable _PendingSubscription;

        public PropertyDependencyTracker(IPropertyEventBus propertyEventBus, IPropertyWriteObserver writeObserver, IPropertyPendingObserver pendingObserver = null)
        {
            if(propertyEventBus == null) throw new ArgumentNullException(nameof(propertyEventBus));
            if(writeObserver == null) throw new ArgumentNullException(nameof(writeObserver));

            _PropertyEventBus = propertyEventBus;
            _WriteObserver = writeObserver;
            // Optional; pending states are still tracked when it is null.
            _PendingObserver = pendingObserver;
        }

        public bool AnyDependenciesPending => _PendingProperties.Any();
        public bool AnyDependenciesChanging => _ChangingProperties.Any();

        public IDisposable TrackReads()
        {
            var observer = new PropertyTrackerReadObserver(this);
            
            // Reads go into the nested observer's own set, so the current dependencies stay in
            // effect until the scope ends.
            var readSubscription = _PropertyEventBus.TrackReads(observer);

            return new ActionDisposable(() =>
            {
                // The read subscription is closed first so no further read can be collected, then
                // disposing the observer commits its set to the tracker.
                readSubscription.Dispose();
                observer.Dispose();
            });
        }

        private void SetProperties(IEnumerable<IProperty> properties)
        {
            if(properties == null) throw new ArgumentNullException(nameof(properties));

            // Old subscriptions are dropped before the set is rebuilt; pending and changing states
            // are cleared too because they refer to the previous dependencies.
            _WriteSubscription?.Dispose();
            _PendingSubscription?.Dispose();
            _Properties.Clear();

            foreach (var property in properties)
            {
                _Properties.Add(property);
            }

            _PendingProperties.Clear();
            _ChangingProperties.Clear();
            _WriteSubscription = _PropertyEventBus.SubscribeToWrites(this, _Properties);
            _PendingSubscription = _PropertyEventBus.SubscribeToPending(this, _Properties);
        }

        public void OnPending(IProperty property)
        {
            // A property reported pending twice is held once, so a single OnCompleted clears it.
            _PendingProperties.Add(property);
            _PendingObserver?.OnPending(property);
        }

        public void OnCompleted(IProperty property)
        {
            _PendingProperties.Remove(property);
            _PendingObserver?.OnCompleted(property);
        }

        /// <summary>
        /// Explicit implementation, reachable only through IPropertyWriteObserver; the changing set
        /// is updated before the observer runs, so AnyDependenciesChanging is already true inside
        /// its callback.
        /// </summary>
        void IPropertyWriteObserver.OnChanging(IProperty property)
        {
            if(property == null) throw new ArgumentNullException(nameof(property));

            _ChangingProperties.Add(property);
            _WriteObserver.OnChanging(property);
        }

        void IPropertyWriteObserver.OnChanged(IProperty property)
        {
            if(property == null) throw new ArgumentNullException(nameof(property));

            _ChangingProperties.Remove(property);
            _WriteObserver.OnChanged(property);
        }

        /// <summary>
        /// Returns the live set, which the next SetProperties clears and refills.
        /// </summary>
        internal IEnumerable<IProperty> GetDependencies()
        {
            return _Properties;
        }

        public bool DependsOn(IProperty property)
        {
            if(property == null) throw new ArgumentNullException(nameof(property));

            return _Properties.Contains(property);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Only the subscriptions are released; the recorded sets keep their contents.
            if (!disposing) return;

            _WriteSubscription?.Dispose();
            _WriteSubscription = null;
            _PendingSubscription?.Dispose();
            _PendingSubscription = null;
        }

        private class PropertyTrackerReadObserver : DisposableMvvmBase, IPropertyReadObserver
        {
            private readonly PropertyDependencyTracker _Tracker;
            private readonly HashSet<IProperty> _Properties = new HashSet<IProperty>(new ReferenceComparer<IProperty>());

            public PropertyTrackerReadObserver(PropertyDependencyTracker tracker)
            {
                if(tracker == null) throw new ArgumentNullException(nameof(tracker));

                _Tracker = tracker;
            }

            public void OnRead(IProperty property)
            {
                _Properties.Add(property);
            }

            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);

                if (!disposing) return;

                // Hands over this observer's set; SetProperties copies its items into the
                // tracker's own set.
                _Tracker.SetProperties(_Properties);
            }
        }
    }
}
