/*
 * Narrows the bus-wide write and pending notifications down to per-property subscribers. It
 * subscribes itself once to all writes and all pending events of the given bus, keeps a map from
 * each property to the set of observers asking for it, and on each notification calls only the
 * observers in that property's set. Subscribing returns a handle whose disposal removes the
 * observer again, and a property's entry is dropped once its set becomes empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galbemex.Wfm.Mvvm.Interfaces;

namespace Galbemex.Wfm.Mvvm.PropertyObservation
{
    internal class SpecificPropertyEventBus : DisposableMvvmBase, IPropertyWriteObserver, ISpecificPropertyWriteObservable, ISpecificPropertyPendingObservable, IPropertyPendingObserver
    {
        /// <summary>
        /// Property keys use the property's own equality; the observer sets inside compare by
        /// reference, so one observer object is held once per property.
        /// </summary>
        private readonly Dictionary<IProperty, HashSet<IPropertyWriteObserver>> _PropertyWriteSubscribers = new Dictionary<IProperty, HashSet<IPropertyWriteObserver>>();
        private readonly Dictionary<IProperty, HashSet<IPropertyPendingObserver>> _PropertyPendingSubscribers = new Dictionary<IProperty, HashSet<IPropertyPendingObserver>>();
        private readonly IDisposable _WriteSubscription;
        private readonly IDisposable _PendingSubscription;

        public SpecificPropertyEventBus(IPropertyEventBus propertyEventBus)
        {
            _WriteSubscription = propertyEventBus.SubscribeToWrites(this);
            _PendingSubscription = propertyEventBus.SubscribeToPending(this);
        }

        public void OnPending(IProperty property)
        {
            HashSet<IPropertyPendingObserver> propertyPendingObservers;
            // A property with no entry has no subscribers, since empty sets are removed on
            // unsubscribe.
            if(!_PropertyPendingSubscribers.TryGetValue(property, out propertyPendingObservers)) return;

            // The set is copied before dispatch so an observer can subscribe or unsubscribe during
            // its callback without breaking the enumeration; such changes take effect from the
            // next notification.
            foreach (var observer in propertyPendingObservers.ToList())
            {
                observer.OnPending(property);
            }
        }

        public void OnCompleted(IProperty property)
        {
            HashSet<IPropertyPendingObserver> propertyPendingObservers;
            if(!_PropertyPendingSubscribers.TryGetValue(property, out propertyPendingObservers)) return;

            foreach (var observer in propertyPendingObservers.ToList())
            {
                observer.OnCompleted(property);
            }
        }

        public void OnChanging(IProperty property)
        {
            HashSet<IPropertyWriteObserver> propertyWriteObservers;
            if(!_PropertyWriteSubscribers.TryGetValue(property, out propertyWriteObservers)) return;

            foreach (var observer in propertyWriteObservers.ToList())
            {
                observer.OnChanging(property);
            }
        }

        public void OnChanged(IProperty property)
        {
            HashSet<IPropertyWriteObserver> propertyWriteObservers;
            if(!_PropertyWriteSubscribers.TryGetValue(property, out propertyWriteObservers)) return;

            foreach (var observer in propertyWriteObservers.ToList())
            {
                observer.OnChanged(property);
            }
        }

        public IDisposable SubscribeToWrites(IPropertyWriteObserver subscriber, IEnumerable<IProperty> properties)
        {
            if(subscriber == null) throw new ArgumentNullException(nameof(subscriber));
            if(properties == null) throw new ArgumentNullException(nameof(properties));

            // The properties are fixed in an array so disposal unsubscribes exactly the ones
            // subscribed now, even if the caller later changes its collection or the enumerable
            // yields different items when read again.
            var propertyArray = properties as IProperty[] ?? properties.ToArray();
            foreach (var property in propertyArray)
            {
                // A null element fails in the dictionary lookup with ArgumentNullException.
                InternalSubscribeToWrites(subscriber, property);
            }

            // Example: disposing a handle for [P, Q] removes the observer from both sets; if it
            // was Q's only observer, Q's entry disappears.
            return new ActionDisposable(() =>
            {
                foreach (var property in propertyArray)
                {
                    InternalUnsubscribeToWrites(subscriber, property);
                }
            });
        }

        /// <summary>
        /// Same as the collection overload for one property, without copying into an array.
        /// </summary>
        public IDisposable SubscribeToWrites(IPropertyWriteObserver subscriber, IProperty property)
        {
            if(subscriber == null) throw new ArgumentNullException(nameof(subscriber));
            if(property == null) throw new ArgumentNullException(nameof(property));

            InternalSubscribeToWrites(subscriber, property);

            return new ActionDisposable(() =>
            {
                InternalUnsubscribeToWrites(subscriber, property);
            });
        }

        public IDisposable SubscribeToPending(IPropertyPendingObserver subscriber, IEnumerable<IProperty> properties)
        {
            if(subscriber == null) throw new ArgumentNullException(nameof(subscriber));
            if(properties == null) throw new ArgumentNullException(nameof(properties));

            var propertyArray = properties as IProperty[] ?? properties.ToArray();
            foreach (var property in propertyArray)
            {
                InternalSubscribeToPending(subscriber, property);
            }

            return new ActionDisposable(() =>
            {
                foreach (var property in propertyArray)
                {
                    InternalUnsubscribeToPending(subscriber, property);
                }
            });
        }

        private void InternalSubscribeToPending(IPropertyPendingObserver subscriber, IProperty property)
        {
            HashSet<IPropertyPendingObserver> subscribers;
            if(!_PropertyPendingSubscribers.TryGetValue(property, out subscribers))
            {
                subscribers = new HashSet<IPropertyPendingObserver>(new ReferenceComparer<IPropertyPendingObserver>());
                _PropertyPendingSubscribers[property] = subscribers;
            }

            // Adding an observer already in the set does nothing, so one disposal removes it even
            // if it was subscribed twice for the same property.
            subscribers.Add(subscriber);
        }

        private void InternalUnsubscribeToPending(IPropertyPendingObserver subscriber, IProperty property)
        {
            HashSet<IPropertyPendingObserver> subscribers;
            // Unsubscribing from an unknown property or removing an observer not in the set has no
            // effect, so a repeated disposal changes nothing.
            if(!_PropertyPendingSubscribers.TryGetValue(property, out subscribers)) return;

            subscribers.Remove(subscriber);

            // Dropping the empty set keeps the map limited to properties that have subscribers.
            if (subscribers.Count == 0)
            {
                _PropertyPendingSubscribers.Remove(property);
            }
        }

        private void InternalSubscribeToWrites(IPropertyWriteObserver subscriber, IProperty property)
        {
            HashSet<IPropertyWriteObserver> subscribers;
            if(!_PropertyWriteSubscribers.TryGetValue(property, out subscribers))
            {
                subscribers = new HashSet<IPropertyWriteObserver>(new ReferenceComparer<IPropertyWriteObserver>());
                _PropertyWriteSubscribers[property] = subscribers;
            }

            subscribers.Add(subscriber);
        }

        private void InternalUnsubscribeToWrites(IPropertyWriteObserver subscriber, IProperty property)
        {
            HashSet<IPropertyWriteObserver> subscribers;
            if(!_PropertyWriteSubscribers.TryGetValue(property, out subscribers)) return;

            subscribers.Remove(subscriber);

            if (subscribers.Count == 0)
            {
                _PropertyWriteSubscribers.Remove(property);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (!disposing) return;

            // Only the bus subscriptions end here; the per-property maps keep their entries.
            _WriteSubscription.Dispose();
            _PendingSubscription.Dispose();
        }
    }
}
