/*
 * Base for dispose trackers that keeps at most one registered instance per derived type T, since
 * each closed generic type has its own static field. Register adds the instance to DisposeTracker
 * and throws if T already has one; Unregister removes it and throws if none is registered.
 */
using System;

namespace Galbemex.Wfm.Mvvm
{
    internal abstract class DisposeTrackerBase<T> : IDisposeTracker where T : DisposeTrackerBase<T>
    {
        private static T _Instance;

        protected static T Instance
        {
            get { return _Instance; }     
        }

        protected static void Register(T instance)
        {
            if (instance == null)
                throw new ArgumentNullException("instance");

            if (_Instance != null)
                throw new InvalidOperationException(typeof(T).Name + " already registered");

            Galbemex.Wfm.Mvvm.DisposeTracker.AddHandler(instance);
            _Instance = instance;
        }

        protected static void Unregister()
        {
            if (_Instance == null)
                throw new InvalidOperationException(typeof(T).Name + " is not registered");

            Galbemex.Wfm.Mvvm.DisposeTracker.RemoveHandler(_Instance);
            _Instance = default(T);
        }

        public abstract IDisposable Track(object instance);
    }
}
