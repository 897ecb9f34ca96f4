/*
 * Base class that gives derived types a one-time Dispose, which moves through Undisposed,
 * Disposing and Disposed and calls the overridable Dispose(bool) with true.
 */
using System;
using System.ComponentModel;

namespace Galbemex.Wfm.Mvvm
{
    public abstract class DisposableMvvmBase : IDisposable
    {
        #region Fields

        private DisposeState _State;
        private readonly object _StateLock = new object();
        private readonly IDisposable _DisposeTracker;

        #endregion
        #region Constructor

        protected DisposableMvvmBase()
        {
            // Track returns null when no dispose trackers are registered, which is why
            // Dispose(bool) checks for null.
            _DisposeTracker = Galbemex.Wfm.Mvvm.DisposeTracker.Track(this);
        }

        #endregion
        #region Methods

        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            if (_DisposeTracker != null)
                _DisposeTracker.Dispose();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected DisposeState DisposeState
        {
            get { lock (_StateLock) return _State; }
        }

        protected bool IsDisposed { get; private set; }

        #endregion
        #region IDisposable

        public void Dispose()
        {
            // Later calls see a state other than Undisposed and return without disposing again.
            if (_State != DisposeState.Undisposed)
                return;

            lock (_StateLock)
                _State = DisposeState.Disposing;

            Dispose(true);
            GC.SuppressFinalize(this);

            lock (_StateLock)
                _State = DisposeState.Disposed;

            // IsDisposed is set only after Dispose(bool) returns, so AssertNotDisposed still
            // passes inside overrides while they clean up.
            IsDisposed = true;
        }

        #endregion

        protected void AssertNotDisposed()
        {
            if (!IsDisposed)
                return;

            throw new ObjectDisposedException(GetType().Name);
        }
    }
}
