/*
 * Collects disposables and dispose actions for an owner and disposes each of them when the
 * collection itself is disposed. The set is created on first registration; after disposal,
 * registering throws while unregistering does nothing.
 */
using System;
using System.Collections.Generic;

namespace Galbemex.Wfm.Mvvm
{
    public sealed class DisposablesCollection : DisposableMvvmBase
    {
        private HashSet<IDisposable> _Disposables;

        public T RegisterPossibleDisposable<T>(T instance) where T : class
        {
            AssertNotDisposed();

            // A null instance, or one that does not implement IDisposable, is returned unchanged
            // without being registered.
            var disposable = instance as IDisposable;
            if (disposable != null)
                Register(disposable);

            return instance;
        }

        public T Register<T>(T disposable) where T : class, IDisposable
        {
            if (disposable == null)
                throw new ArgumentNullException("disposable");

            AssertNotDisposed();

            if (_Disposables == null)
                _Disposables = new HashSet<IDisposable>(new ReferenceComparer<IDisposable>());

            // Adding an item the set already holds leaves a single entry, so it is disposed once;
            // the argument is returned so that registration can wrap an expression.
            _Disposables.Add(disposable);
            return disposable;
        }

        public IDisposable Register(Action disposeAction)
        {
            if (disposeAction == null)
                throw new ArgumentNullException("disposeAction");

            AssertNotDisposed();

            return Register<IDisposable>(new ActionDisposable(disposeAction));
        }

        public void Unregister(IDisposable disposable)
        {
            if (disposable == null)
                throw new ArgumentNullException("disposable");

            if (_Disposables == null)
                return;

            _Disposables.Remove(disposable);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (!disposing)
                return;

            if (_Disposables != null)
            {
                foreach (var disposable in _Disposables)
                    disposable.Dispose();
            }

            // Nulling the set after the loop makes later Unregister calls return early.
            _Disposables = null;
        }
    }
}
