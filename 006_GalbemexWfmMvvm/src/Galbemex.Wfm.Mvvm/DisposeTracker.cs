/*
 * Keeps a static list of IDisposeTracker handlers and, for each tracked object, asks every handler
 * for a subscription. Track bundles the non-null subscriptions into a Tracker whose Dispose
 * disposes each of them. It returns null when there are no handlers or when no handler responds.
 * DisposableMvvmBase calls Track in its constructor and disposes the result when it is disposed.
 */
using System;
using System.Collections.Generic;

namespace Galbemex.Wfm.Mvvm
{
    internal static class DisposeTracker
    {
        private static List<IDisposeTracker> _Trackers;

        public static void AddHandler(IDisposeTracker tracker)
        {
            if (tracker == null)
                throw new ArgumentNullException("tracker");

            if (_Trackers == null)
                _Trackers = new List<IDisposeTracker>();

            _Trackers.Add(tracker);
        }

        public static void RemoveHandler(IDisposeTracker tracker)
        {
            if (tracker == null)
                throw new ArgumentNullException("tracker");

            if (_Trackers == null)
                return;

            _Trackers.Remove(tracker);
            // Dropping the emptied list lets Track return null straight away when no handlers
            // remain.
            if (_Trackers.Count == 0)
                _Trackers = null;
        }

        private sealed class Tracker : IDisposable
        {
            private readonly List<IDisposable> _Subscriptions;

            internal Tracker(List<IDisposable> subscriptions)
            {
                _Subscriptions = subscriptions;
            }

            public void Dispose()
            {
                foreach (var sub in _Subscriptions)
                    sub.Dispose();
            }

            public IDisposable[] Subscriptions
            {
                get { return _Subscriptions.ToArray(); }
            }
        }

        public static IDisposable Track(object instance)
        {
            if (_Trackers == null)
                return null;

            List<IDisposable> subscriptions = null;
            foreach (var tracker in _Trackers)
            {
                var sub = tracker.Track(instance);
                if (sub == null)
                    continue;

                // The list is created only once a handler returns a subscription, so an object
                // that no handler tracks allocates nothing.
                if (subscriptions == null)
                    subscriptions = new List<IDisposable>();

                subscriptions.Add(sub);
            }

            if (subscriptions == null)
                return null;

            return new Tracker(subscriptions);
        }
    }
}
